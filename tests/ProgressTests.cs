/*
 * Finishes world 1 level 1 in championship with score 1234, time 65, two stars and helmets 1 and
 * 3. It then starts a new game on the same prefs file and checks that a new GameManager reads each
 * value back, with level 1 marked complete and level 2 reached.
 */
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void ChampionshipFinishIsReadBackByTheNextStart()
	{
		string prefs = Game.Start();
		GameManager gm = GameManager.getPtr();
		gm.setMode(ButtonGUI.Buttons.eChampionship);
		gm.setSelectedWorld(1);
		gm.setSelectedLevel(1);
		gm.levelComplete(1234, 65, 2, new GameManager.StarsCatched { star1 = true, star3 = true });

		Game.Start(prefs, false);
		GameManager next = GameManager.getPtr();
		Assert.NotSame(gm, next);
		next.setMode(ButtonGUI.Buttons.eChampionship);
		next.setSelectedWorld(1);
		Assert.Equal(1234, next._raceSuccessChampionship[1]);
		Assert.Equal(65, next._raceSuccessChampionshipTime[1]);
		Assert.Equal(2, next.getLevelStars(1));
		Assert.True(next._raceChampionshipStarsCatched[1].star1 && !next._raceChampionshipStarsCatched[1].star2 && next._raceChampionshipStarsCatched[1].star3);
		Assert.Equal(2, next.getLevel());
		Assert.True(next.getIsLevelComplete(1));
		Assert.False(next.getIsLevelComplete(2));
	}
}
