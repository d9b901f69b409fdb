using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace SpaceWorm2.Tests
{
    /// <summary>One short test for each job of shared/JOBS.md, through the game as the program joins it.</summary>
    public class JobTests
    {
        const PlayerIndex One = PlayerIndex.One;
        const PlayerIndex Two = PlayerIndex.Two;

        [Fact]
        public void Job01_SplashThenPressStartThenStartOnAnyControllerOpensTheMenu()
        {
            using (Driver d = new Driver())
            {
                // One frame is enough to set the title and draw the splash; 410 more frames
                // replace it with the press-start screen.
                d.Tick();
                Assert.Equal("Nice Try - xbox360 - (c)2010 Sam Example", d.Title);
                Assert.Contains("init", d.Drawn);
                d.Tick(410);
                Assert.Contains("press_s1", d.Drawn);
                Assert.DoesNotContain("init", d.Drawn);
                // Start on controller two opens the menu as well, with mainmenue_1y drawn.
                d.Press(Two, Buttons.Start);
                Assert.Contains("mainmenue_1y", d.Drawn);
            }
        }

        [Fact]
        public void Job02_StorageDeviceGetsTheDefaultListsAndKeepsAListAlreadyThere()
        {
            using (Driver d = new Driver())
            {
                // Ten ZZZ entries scoring 5000 down to 4991 are written as hs2.lst before the game
                // reaches the storage device, so the file must come through the default-list step
                // unchanged.
                HighScoreData mine = new HighScoreData(10);
                for (int i = 0; i < 10; i++)
                {
                    mine.PlayerName[i] = "ZZZ";
                    mine.Score[i] = 5000 - i;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(d.ListPath("hs2.lst")));
                using (FileStream stream = File.Create(d.ListPath("hs2.lst")))
                    new XmlSerializer(typeof(HighScoreData)).Serialize(stream, mine);
                d.ToMenu();
                Assert.Equal(mine.Score, d.List("hs2.lst").Score);
                HighScoreData hs1 = d.List("hs1.lst"); // made first: hs2.lst is looked for after it
                Assert.Equal(new[] { "AAA", "BBB", "CCC", "DDD", "EEE", "FFF", "GGG", "HHH", "III", "JJJ" }, hs1.PlayerName);
                Assert.Equal(new[] { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100 }, hs1.Score);
                // Down then A opens the high-score view, as in Job08, where the loaded names are
                // drawn.
                d.Press(One, Buttons.DPadDown);
                d.Press(One, Buttons.A);
                Assert.Contains("cha_26", d.Drawn); // the Z of the loaded list, in no default list
            }
        }

        [Fact]
        public void Job03_MenuHighlightSkipsTwoPlayerEntriesUntilControllerTwoJoins()
        {
            using (Driver d = new Driver())
            {
                // No 40-frame wait after Start, so the storage device is not there yet and entry 4
                // is drawn with the g suffix.
                d.Tick(410);
                d.Press(One, Buttons.Start);
                Assert.Contains("mainmenue_1y", d.Drawn);
                Assert.Contains("mainmenue_2g", d.Drawn);
                Assert.Contains("mainmenue_3g", d.Drawn);
                Assert.Contains("mainmenue_4g", d.Drawn); // no storage device yet
                Assert.Contains(d.Drawn, n => n.StartsWith("HOW TO PLAY THE GAME"));
                d.Tick(40);
                Assert.Contains("mainmenue_4", d.Drawn);
                HashSet<Texture2D> bars = new HashSet<Texture2D>();
                for (int i = 0; i < 10; i++, d.Tick())
                    bars.UnionWith(d.Game.GraphicsDevice.DrawList.Where(x => x.Name == "new 1x1").Select(x => x.Texture));
                Assert.Equal(2, bars.Count); // DrawOldScore's two bars, made once, not every frame
                // With one controller, Down from entry 1 lands on entry 4, so entries 2 and 3 are
                // passed over.
                d.Press(One, Buttons.DPadDown);
                Assert.Contains("mainmenue_4y", d.Drawn);
                d.Press(One, Buttons.DPadUp);
                Assert.Contains("mainmenue_1y", d.Drawn);
                // Once controller two joins, entry 3 loses its g suffix and Down from entry 1
                // stops at entry 2.
                d.Press(Two, Buttons.Start);
                Assert.Contains("mainmenue_3", d.Drawn);
                d.Press(One, Buttons.DPadDown);
                Assert.Contains("mainmenue_2y", d.Drawn);
            }
        }

        [Fact]
        public void Job04_SinglePlayerGameSteersBrakesPausesAndEndsWithTheScoreInTheTitle()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                d.Press(One, Buttons.A);
                // Start is held for two frames to pause; the same press again resumes the game.
                d.Press(One, Buttons.Start, 2);
                Assert.Contains("pause", d.Drawn);
                d.Press(One, Buttons.Start, 2);
                Assert.DoesNotContain("pause", d.Drawn);
                // Both triggers at 1 for four frames must bring brake under 50.
                d.Hold(One, new GamePadState(new Vector2(), new Vector2(), 1, 1), 4);
                Assert.True(d.Players[0].brake < 50);
                // The head's drawn x before and after ten frames of left thumbstick: it must have
                // moved left.
                float head = d.Game.GraphicsDevice.DrawList.First(x => x.Name == "player1").Position.X;
                d.Hold(One, new GamePadState(new Vector2(-1, 0), new Vector2(), 0, 0), 10);
                Assert.True(d.Game.GraphicsDevice.DrawList.First(x => x.Name == "player1").Position.X < head);
                // Waits up to 20000 frames for the worm to die on its own. For one player the
                // title then reads the score, 0 and -1.
                Assert.True(d.TickUntil(() => d.Title.Contains(" / "), 20000));
                Assert.Equal(d.Players[0].score + " / 0 / -1", d.Title);
            }
        }

        [Fact]
        public void Job05_CoopSharesTheTerrainRevivesWithTheStarAndListsTheSum()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                d.PickWithTwo(1);
                d.Tick(10);
                Assert.Contains("player1", d.Drawn);
                Assert.Contains("player2", d.Drawn);
                // Co-op hands both players the same field array instance.
                Assert.Same(d.Terrain[0].feld, d.Terrain[1].feld);
                PlayerData[] p = d.Players;
                p[1].player_spriteposition_y = 10; // player two starves
                d.Tick();
                Assert.False(p[1].player_isAlive);
                Assert.Contains("resc2", d.Drawn);
                d.Eat(5); // the star
                Assert.True(p[1].player_isAlive);
                d.Tick(20); // its explosion is over
                // Both worms die in the same frame. The title holds both scores and their sum:
                // 3000 + 2000 = 5000.
                p[0].score = 3000;
                p[1].score = 2000;
                p[0].player_spriteposition_y = 10;
                p[1].player_spriteposition_y = 10;
                d.Tick();
                Assert.Equal("3000 / 2000 / 5000", d.Title);
                // After A, the sum 5000 tops hs2.lst, while hs1.lst still starts with its default
                // 1000.
                d.Press(One, Buttons.A);
                Assert.Equal(5000, d.List("hs2.lst").Score[0]);
                Assert.Equal(1000, d.List("hs1.lst").Score[0]);
            }
        }

        [Fact]
        public void Job06_VersusRunsTwoWormsOnTwoTerrainsAndListsBothScores()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                d.PickWithTwo(2);
                d.Tick(10);
                Assert.Contains("player1", d.Drawn);
                Assert.Contains("player2", d.Drawn);
                // Versus gives each player a field array of its own.
                Assert.NotSame(d.Terrain[0].feld, d.Terrain[1].feld);
                PlayerData[] p = d.Players;
                p[1].score = 950; // player two dies first, then player one with more:
                p[1].player_spriteposition_y = 10;
                d.Tick();
                // Player one outlives player two.
                Assert.True(p[0].player_isAlive);
                p[0].score = 5000;
                p[0].player_spriteposition_y = 10;
                d.Tick();
                // Both scores, 950 and 5000, beat the last default entry of 100, so both players
                // get a new-high screen.
                Assert.Contains("newhigh1", d.Drawn);
                Assert.Contains("newhigh2", d.Drawn);
                d.Press(One, Buttons.A);
                d.Press(Two, Buttons.A);
                Assert.Equal(new[] { 5000, 1000, 950, 900 }, d.List("hs1.lst").Score.Take(4)); // the lower entry moved down
            }
        }

        [Fact]
        public void Job07_BeatenScoreAsksForANameAndSavesItInItsPlace()
        {
            using (Driver d = new Driver(trial: false))
            {
                d.ToMenu();
                d.Press(One, Buttons.A);
                // 950 lies between 1000 and 900, so it takes place 2, at index 1.
                d.Players[0].score = 950;
                d.Players[0].player_spriteposition_y = 10;
                d.Tick();
                Assert.Contains("newhigh1", d.Drawn);
                Assert.Contains("place2", d.Drawn);
                // A goes back to Z, Z on to A, and the position wraps both ways: "AAA" becomes "ACB"
                Buttons[] keys = { Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadRight, Buttons.DPadUp, Buttons.DPadUp, Buttons.A };
                foreach (Buttons key in keys)
                    d.Press(One, key);
                HighScoreData hs1 = d.List("hs1.lst");
                Assert.Equal(new[] { "AAA", "ACB", "BBB", "CCC", "DDD", "EEE", "FFF", "GGG", "HHH", "III" }, hs1.PlayerName);
                // 950 is inserted at index 1 and the last default, 100, falls off the ten entries.
                Assert.Equal(new[] { 1000, 950, 900, 800, 700, 600, 500, 400, 300, 200 }, hs1.Score);
                Assert.Contains("ls_1", d.Drawn); // back in the menu, with the last score
            }
        }

        [Fact]
        public void Job08_HighScoreViewShowsBothListsOrAsksForAStorageDevice()
        {
            using (Driver d = new Driver())
            {
                // The view is opened before the storage device arrives. No list is drawn and no
                // file exists until 40 frames later.
                d.Tick(410);
                d.Press(One, Buttons.Start);
                d.Press(One, Buttons.DPadDown);
                d.Press(One, Buttons.A);
                Assert.DoesNotContain("hs1", d.Drawn);
                Assert.False(File.Exists(d.ListPath("hs1.lst")));
                d.Tick(40);
                Assert.True(File.Exists(d.ListPath("hs1.lst")));
                // A now opens the view with both lists.
                d.Press(One, Buttons.A);
                Assert.Contains("hs1", d.Drawn);
                Assert.Contains("hs2", d.Drawn);
                Assert.Contains("cha_10", d.Drawn); // JJJ
                Assert.Contains("ch_9", d.Drawn); // 900
                // B returns to the menu with entry 4 still highlighted.
                d.Press(One, Buttons.B);
                Assert.Contains("mainmenue_4y", d.Drawn);
            }
        }

        [Fact]
        public void Job09_BehindTheScenesShowsTenPicturesThenTheMenuAndALeavesEarly()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                // With one controller, two Downs from entry 1 reach mainmenue_6y.
                d.Press(One, Buttons.DPadDown);
                d.Press(One, Buttons.DPadDown);
                d.Press(One, Buttons.A);
                // Records each picture when it changes, for at most 3000 frames. behind0 to
                // behind9 must all appear, in order, before the menu comes back.
                List<string> shown = new List<string>();
                for (int i = 0; i < 3000 && !d.Drawn.Contains("mainmenue_6y"); i++)
                {
                    string picture = d.Drawn.FirstOrDefault(n => n.StartsWith("behind"));
                    if (picture != null && shown.LastOrDefault() != picture)
                        shown.Add(picture);
                    d.Tick();
                }
                Assert.Equal(Enumerable.Range(0, 10).Select(i => "behind" + i), shown);
                Assert.Contains("mainmenue_6y", d.Drawn);
                // A restarts the pictures at behind0, and a second A leaves for the menu at once.
                d.Press(One, Buttons.A);
                Assert.Contains("behind0", d.Drawn);
                d.Press(One, Buttons.A);
                Assert.Contains("mainmenue_6y", d.Drawn);
            }
        }

        [Fact]
        public async Task Job10_ExitEntryEndsRun()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                // Up from entry 1 wraps around to entry 5.
                d.Press(One, Buttons.DPadUp);
                Assert.Contains("mainmenue_5y", d.Drawn);
                // A is set and never released before Run starts, so Run's first frames already see
                // it.
                GamePad.SetState(One, new GamePadState(new Vector2(), new Vector2(), 0, 0, Buttons.A));
                // Run blocks, so it runs on its own task. It must finish within ten seconds;
                // otherwise WhenAny yields the delay and Assert.Same fails.
                Task run = Task.Run(d.Game.Run);
                Assert.Same(run, await Task.WhenAny(run, Task.Delay(10000)));
            }
        }

        [Fact]
        public void Job11_TrialShowsThePurchaseBannerAsksToLogInAndEndsTheGame()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                // In trial mode the purchase banner must appear within 300 frames of the menu.
                Assert.True(d.TickUntil(() => d.Drawn.Contains("purchase"), 300));
                Assert.Contains("Please log in to your Xbox-Live Account to purchase Nice Try.", Driver.Printed(() => d.Press(One, Buttons.X)));
                d.Press(One, Buttons.A);
                // The shielded worm cannot die, and its level counters are set close to where the
                // trial stops.
                d.Shield();
                d.Players[0].levelabsolut = 1;
                d.Players[0].levelcount = 901;
                bool told = false;
                // told keeps the trial-end text once it is drawn, because it may be gone from the
                // frame by the time the title shows the scores.
                Assert.True(d.TickUntil(() => (told |= d.Drawn.Contains("Sorry, this is the end of the Trial Version...")) && d.Title.Contains(" / "), 700));
            }
        }

        [Fact]
        public void Job12_UnpluggedControllersSendTheGameBack()
        {
            using (Driver d = new Driver())
            {
                d.ToMenu();
                d.Press(One, Buttons.A);
                Driver.Unplug(One); // player one gets controller two, back in the menu
                d.Tick();
                Assert.Contains("mainmenue_1y", d.Drawn);
                // With both controllers gone, the game falls back to the press-start screen.
                Driver.Unplug(Two);
                d.Tick();
                Assert.Contains("press_s1", d.Drawn);
                // Replugs both, opens the menu and starts a versus game.
                Driver.Plug(One);
                Driver.Plug(Two);
                d.Press(One, Buttons.Start);
                d.PickWithTwo(2);
                Assert.Contains("player2", d.Drawn);
                Driver.Unplug(Two); // player two gone in a two-player game
                d.Tick();
                Assert.Contains("mainmenue_1y", d.Drawn);
            }
        }

        [Fact]
        public void Job13_SongPlaysAndStartsAgainWhenItStopped()
        {
            using (Driver d = new Driver())
            {
                // One frame is enough to start the song.
                d.Tick();
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                // Stopped from outside the game, the song must be playing again within 125 frames.
                MediaPlayer.Stop();
                d.Tick(125);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
            }
        }
    }
}
