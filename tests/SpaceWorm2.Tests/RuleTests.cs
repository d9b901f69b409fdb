/*
 * Tests of the game's rules, each driven through a Driver that starts the game, ticks frames,
 * presses gamepad buttons and reads private fields by name through Get. Most tests go to the menu,
 * start player one with A, and then set player fields directly so a single tick shows one rule.
 * Arrays read through Get are read again after later ticks, so the tests rely on getting the live
 * arrays back.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace SpaceWorm2.Tests
{
    /// <summary>The rules the jobs rest on. (CheckDeath and the name entry are in the job tests 5 to 7.)</summary>
    public class RuleTests
    {
        /// <summary>
        /// Counts only ticks that produced a new row, which it sees as a change in textur_z[0], so
        /// 300 rows are checked however many frames that takes.
        /// </summary>
        [Fact]
        public void CreateTerrain_EveryNewRowLeavesOneGapInsideTheBounds()
        {
            using (Driver d = new Driver())
            {
                d.Tick();
                int[] rowsMade = d.Get<int[]>("textur_z");
                int minwidth = d.Get<LevelStruct[]>("leveldata")[0].minwidth;
                int before = 0;
                for (int rows = 0; rows < 300; )
                {
                    int last = rowsMade[0];
                    d.Tick();
                    if (rowsMade[0] == last)
                        continue;
                    rows++;
                    int[,] feld = d.Terrain[0].feld;
                    int[] open = Enumerable.Range(0, 32).Where(x => feld[x, 0] != 0).ToArray();
                    int start = open.First(), end = open.Last(), width = end - start;
                    // Open cells forming one run of width + 1 means the row has exactly one
                    // contiguous gap, for example open columns 5 to 12 give width 7 and 8 open
                    // cells.
                    Assert.Equal(width + 1, open.Length); // one gap
                    Assert.True(start >= 1 && end <= 30 && width <= 25);
                    // A row may be narrower than the one before only while it is still at least
                    // minwidth wide.
                    Assert.True(width >= before || width >= minwidth); // it narrows only down to minwidth
                    before = width;
                }
            }
        }

        [Fact]
        public void CheckCollision_FoodColaPowerUpsPoisonSkullAndEmptyField()
        {
            using (Driver d = new Driver(trial: false))
            {
                d.ToMenu();
                d.Press(PlayerIndex.One, Buttons.A);
                PlayerData[] p = d.Players;
                // Each food item is expected to double the gain and raise the multiplier, which
                // stops at 4.
                int[] foodGain = { 10, 20, 40, 80, 160 }, multi = { 1, 2, 3, 4, 4 };
                for (int i = 0; i < 5; i++)
                {
                    int score = p[0].score;
                    d.Eat(1);
                    Assert.Equal((foodGain[i], multi[i]), (p[0].score - score, p[0].multi));
                }
                d.Eat(2); // cola at x16
                Assert.Equal(("480", 20f), (p[0].scorestring, p[0].incbelch));
                d.Tick(10);
                Assert.True(p[0].belch > 50);
                p[0].multi = 0;
                d.Eat(2);
                Assert.Equal("30", p[0].scorestring);
                int[] powerUp = { 3, 4, 5, 6, 3 };
                string[] bonus = { "500", "1000", "2000", "4000", "8000" };
                System.Func<PlayerData, float>[] mode = { q => q.speedmode, q => q.mirrormode, q => q.slowmode, q => q.invisible, q => q.speedmode };
                // Power-up items 3 to 6 are eaten at multipliers 0 to 4, and the bonus doubles
                // from 500 to 8000. The fifth entry repeats item 3 at multiplier 4.
                for (int m = 0; m < 5; m++)
                {
                    p[0].multi = m;
                    p[0].multicount = 0;
                    int score = p[0].score;
                    d.Eat(powerUp[m]);
                    Assert.Equal((bonus[m], 100f), (p[0].scorestring, mode[m](p[0])));
                    // The multiplier is expected to stay at the value set before eating, and the
                    // score gain to equal the bonus alone.
                    Assert.Equal((int.Parse(bonus[m]), m), (p[0].score - score, p[0].multi)); // not eaten as food too
                }
                d.Eat(101); // poison
                Assert.Equal((10f, 0), (p[0].player_shrink, p[0].multi));
                // A skull is harmless while blinken_countdown is running and kills the player once
                // it is 0.
                p[0].blinken_countdown = 100;
                d.Eat(201); // a skull, while blinking
                Assert.True(p[0].player_isAlive);
                p[0].blinken_countdown = 0;
                d.Eat(201);
                Assert.False(p[0].player_isAlive);
                // After a restart, column 16 is emptied in all 24 rows, so the next tick leaves
                // the worm on an empty field, and that also kills it.
                d.Game.InitGame(2, 1, false);
                for (int y = 0; y < 24; y++)
                    d.Terrain[0].feld[16, y] = 0;
                d.Tick();
                Assert.False(p[0].player_isAlive);
            }
        }

        [Fact]
        public void HighScores_ASavedListLoadsBackAndABrokenFileIsRewrittenWithTheDefaultList()
        {
            using (Driver d = new Driver())
            {
                StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(null, null));
                HighScoreData list = new HighScoreData(10);
                for (int i = 0; i < 10; i++)
                {
                    list.PlayerName[i] = "P" + i;
                    list.Score[i] = 100 * (10 - i);
                    list.Level[i] = i;
                }
                Game1.SaveHighScores(list, "hs1.lst", device);
                HighScoreData back = Game1.LoadHighScores("hs1.lst", device);
                Assert.Equal(list.PlayerName, back.PlayerName);
                Assert.Equal(list.Score, back.Score);
                Assert.Equal(list.Level, back.Level);
                // A cut-off XML file should load as the default list, AAA with 1000 down to JJJ
                // with 100, and the default list is also written back to disk.
                File.WriteAllText(d.ListPath("hs2.lst"), "<HighScoreData><Score><int>12");
                back = Game1.LoadHighScores("hs2.lst", device);
                Assert.Equal(("AAA", 1000, "JJJ", 100), (back.PlayerName[0], back.Score[0], back.PlayerName[9], back.Score[9]));
                Assert.Equal(back.Score, d.List("hs2.lst").Score); // and the file holds them
            }
        }

        [Fact]
        public void Levels_RiseAfterLevelcountFramesAndWrapToTheFirstTerrainWithTheLastFigures()
        {
            using (Driver d = new Driver(trial: false))
            {
                d.ToMenu();
                d.Press(PlayerIndex.One, Buttons.A);
                d.Shield();
                PlayerData[] p = d.Players;
                // With levelcount at 1, a single tick ends the level: level goes to 1 and floadto
                // is set to 2, the terrain that is being faded in.
                p[0].levelcount = 1;
                d.Tick();
                Assert.Equal((1, 1, 2), (p[0].level, p[0].levelabsolut, p[0].floadto));
                d.Tick();
                Assert.Contains(d.Drawn, n => Regex.IsMatch(n, "^terrain03-l?[0-9]$")); // level 1's terrain fades in
                // About 340 frames later the fade has finished, so usetex becomes 2, floadto drops
                // to 0, and level 0's terrain is no longer drawn.
                d.Tick(340);
                Assert.Equal((2, 0), (p[0].usetex, p[0].floadto));
                Assert.DoesNotContain(d.Drawn, n => n.StartsWith("terrain06-")); // level 0's
                // Ending level 7 wraps level back to 0 with floadto 5 and a full 3600 frame count.
                // leveldata[0] is then expected to hold 400, 400, 80 and 3.
                p[0].level = 7;
                p[0].levelabsolut = 7;
                p[0].levelcount = 1;
                d.Tick();
                LevelStruct first = d.Get<LevelStruct[]>("leveldata")[0];
                Assert.Equal((0, 5, 3600), (p[0].level, p[0].floadto, p[0].levelcount));
                Assert.Equal((400, 400, 80, 3), (first.goodie, first.poison, first.death, first.minwidth));
            }
        }

        [Theory]
        [InlineData(true, 1800, 599)]
        [InlineData(false, 3600, -1)]
        public void Trial_ShortensTheFirstLevelAndStartsTheTimer(bool trial, int firstLevel, int timer)
        {
            using (Driver d = new Driver(trial))
            {
                d.ToMenu();
                d.Game.InitGame(2, 1, false);
                Assert.Equal(firstLevel, d.Players[0].levelcount);
                d.Shield();
                // Level 1 is ended with 901 frames left. The trial game is expected to show 599 on
                // trialticker two ticks later, and the full game to keep it at -1.
                d.Players[0].levelabsolut = 1;
                d.Players[0].levelcount = 901;
                d.Tick(2);
                Assert.Equal(timer, d.Get<int>("trialticker"));
            }
        }

        [Fact]
        public void Belch_ClearsPoisonAndSkullsInItsPathButNotFood()
        {
            using (Driver d = new Driver(trial: false))
            {
                d.ToMenu();
                d.Press(PlayerIndex.One, Buttons.A);
                int[,] goodie = d.Terrain[0].goodie;
                int[] rowsMade = d.Get<int[]>("textur_z");
                int made = rowsMade[0];
                // Poison, food and a skull are placed side by side in row 10 before the belch.
                goodie[15, 10] = 101;
                goodie[16, 10] = 1;
                goodie[17, 10] = 201;
                d.Press(PlayerIndex.One, Buttons.RightShoulder);
                d.Tick(20);
                // New rows push the field down, so the items are looked for further down. For
                // example, 3 new rows put them in row 13.
                int row = 10 + rowsMade[0] - made; // the rows moved down meanwhile
                Assert.Equal(new[] { 0, 1, 0 }, new[] { goodie[15, row], goodie[16, row], goodie[17, row] });
            }
        }
    }
}
