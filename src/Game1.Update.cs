/*
 * Advances the game by one frame as XNA's Update override, acting as a state machine on GameMode:
 * -20 waits for a Start press, 1 is the main menu, 2 is play, -5 is highscore name entry, -1
 * returns to the menu on A or B, and -10 plays a sequence of pictures with voice clips. Unless
 * play is paused, it first runs the music restart delay, the animation counters, the trial timer
 * and the storage-device selection with highscore loading, and recomputes GameMode 1 or 2 from
 * whether any player is alive. Gamepad states for all four ports are read every frame, even while
 * paused, and a lost controller forces the menu or mode -20. Input is then handled per mode, with
 * the padup array as a per-pad latch so that a held button acts only once. Last come each player's
 * power-up timers, speed, growth, level progress, floor-texture fade, scrolling and body history,
 * followed by UpdateCamera and CheckCollision.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


namespace SpaceWorm2
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Runs once per frame. All state lives in fields of the partial Game1 class, so the order
        /// of the blocks matters: later blocks read the GameMode, brakenow, speedinc, padup and
        /// speed values that earlier blocks wrote in the same frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Pausing only applies to play. Clearing it in every other mode keeps checks that test
            // gamePause alone, such as the scrolling step near the end, from being held back by a
            // pause left over from a game.
            if (GameMode != 2)
            {
                gamePause = false;
            }
            // GameHasControl is false while media playback is in use outside the game. If anything
            // is still playing then, it is stopped. Mode -10 is exempt because it drives the media
            // player itself.
            if (MediaPlayer.GameHasControl == false && MediaPlayer.State == MediaState.Playing && GameMode != -10)
            {
                MediaPlayer.Stop();
            }
            // Arms a 120-frame delay before the background song is started again. It arms only
            // when startsound is negative, so a countdown already running is not restarted. It
            // does not arm while the Guide overlay is open or during mode -10.
            if (MediaPlayer.GameHasControl == true)
            {
                if (MediaPlayer.State == MediaState.Stopped || MediaPlayer.State == MediaState.Paused)
                {
                    if (GameMode != -10)
                    {
                        if (Guide.IsVisible == false)
                        {
                            if (startsound < 0)
                            {
                                startsound = 120;
                            }
                        }
                    }
                }
            }
            // The empty branch skips the whole animation and bookkeeping block while a game is
            // paused, which freezes every counter below until play resumes.
            if (gamePause && GameMode == 2)
            { }
            else
            {
                // Example: startsound is set to 120 and drops to 119 in the same frame. It reaches
                // 0 120 frames after being armed, and Play is called then if the player is
                // stopped. The next decrement leaves it at -1, so the arming check above can fire
                // again later.
                if (startsound >= 0 && GameMode != -10)
                {
                    if (startsound == 0 && (MediaPlayer.State == MediaState.Stopped))
                    {
                        MediaPlayer.Play(bgSong);
                    }
                    startsound--;
                }
                // While in the menu, a storage device that has gone away clears gotDevice.
                // Choosing menu item 3 afterwards schedules the device selector again instead of
                // entering mode -1.
                if (GameMode == 1 && st_device != null)
                {
                    if (st_device.IsConnected == false)
                    {
                        gotDevice = false;
                    }
                }
                // initfade climbs 0.02 per frame and is clamped at 1. Starting from 0, it reaches
                // 1 after 50 frames.
                if (initfade < 1)
                {
                    initfade = initfade + 0.02f;
                }
                if (initfade > 1)
                {
                    initfade = 1;
                }
                // initscale grows by 0.0005 per frame until it is at least 1.2. Modes -20 and 1
                // ignore pad input until then. Starting from 1.0, that takes 400 frames.
                if (initscale < 1.2)
                {
                    initscale = initscale + 0.0005f;
                }
                // Mode -10 shows one picture at a time. behind_fillin ramps the picture in, then
                // its voice clip plays, and the next picture loads once the clip has finished.
                if (GameMode == -10)
                {
                    behind_ticker++;
                    // At 0.01 per frame the fill-in takes 100 frames from 0. The frame it reaches
                    // 1 resets behind_ticker and starts a fresh instance of the current voice
                    // clip.
                    if (behind_fillin < 1)
                    {
                        behind_fillin += 0.01f;
                        if (behind_fillin >= 1)
                        {
                            behind_fillin = 1;
                            behind_ticker = 0;
                            // The previous instance is disposed before a new one is created, so
                            // only one instance per clip stays alive.
                            if (behindSEi != null) behindSEi.Dispose();
                            behindSEi = behindSE.CreateInstance();
                            behindSEi.Play();
                        }
                    }
                    // Moves on only when at least 61 frames have passed since the clip started and
                    // the clip instance has stopped, so a short clip still leaves the picture on
                    // screen for about a second.
                    if (behind_fillin >= 1 && behind_ticker > 60)
                    {
                        if (behindSEi.State == SoundState.Stopped)
                        {
                            behind_count++;
                            // behind_count counts shown pictures. Once it passes behind_pictures,
                            // the sequence ends, the menu returns and the background song restarts
                            // on repeat.
                            if (behind_count > behind_pictures)
                            {
                                GameMode = 1;
                                MediaPlayer.Stop();
                                MediaPlayer.IsRepeating = true;
                                MediaPlayer.Play(bgSong);
                            }
                            else
                            {
                                // Assets are named by appending the count, e.g. behind_count 2
                                // loads "behind2" and "behind_voice2". The instance created here
                                // is not played. It is disposed and recreated with Play when the
                                // new picture's fill-in reaches 1.
                                behind_fillin = 0;
                                MediaPlayer.Stop();
                                behind_picture = Content.Load<Texture2D>("behind" + behind_count);
                                behindSEi.Stop();
                                behindSEi.Dispose();
                                behindSE = Content.Load<SoundEffect>("behind_voice" + behind_count);
                                behindSEi = behindSE.CreateInstance();
                            }
                        }
                    }
                }
                // A trialticker of -1 means no trial countdown is running. Resetting it outside
                // play keeps a countdown from carrying into the next game.
                if (GameMode != 2)
                {
                    trialticker = -1;
                }
                // In the trial version, during play, a 600-frame countdown arms once either player
                // has a levelabsolut of at least 1 and either player's levelcount is at or below
                // 900.
                if (trialticker == -1 && GameMode == 2 && Guide.IsTrialMode)
                {
                    if (players[0].levelabsolut >= 1 || players[1].levelabsolut >= 1)
                    {
                        if (players[0].levelcount <= 900 || players[1].levelcount <= 900)
                        {
                            trialticker = 600;
                        }
                    }
                }
                // After 600 frames (10 seconds at 60 updates per second), CheckDeath runs for each
                // player still alive, and the ticker returns to idle. The GameMode reset above
                // keeps this from running outside play.
                if (trialticker != -1 && Guide.IsTrialMode)
                {
                    trialticker--;
                    if (trialticker == 0)
                    {
                        if (players[0].player_isAlive)
                        {
                            CheckDeath(0);
                        }
                        if (players[1].player_isAlive)
                        {
                            CheckDeath(1);
                        }
                        trialticker = -1;
                    }
                }
                // Textx moves 2 units per frame and wraps to 0 once it exceeds 8000: 0 reaches
                // 8000 after 4000 frames and the next step wraps, so one cycle is 4001 frames.
                Textx = Textx + 2;
                if (Textx > 8000)
                {
                    Textx = 0;
                }
                // Menue becomes 2 if any active player is alive or still showing an explosion,
                // otherwise it stays 1.
                int Menue = 1;
                for (int i = 0; i < numberofplayers; i++)
                {
                    if (players[i].player_isAlive || players[i].explosion_count > 0)
                    {
                        Menue = 2;
                    }
                }
                // Modes -1, -5, -10 and -20 keep their value. Every other mode is recomputed here,
                // so a game falls back to the menu on its own once all players are dead and their
                // explosions have run out, and GameMode 2 holds only while someone is alive.
                if (GameMode != -1 && GameMode != -5 && GameMode != -10 && GameMode != -20)
                {
                    GameMode = Menue;
                }
                else if (GameMode == -1)
                {
                    // In mode -1 outside coop play, the player count drops back to 1.
                    if (coop == false)
                    {
                        numberofplayers = 1;
                    }
                }
                // && binds tighter than ||, so this reads as (selectdevicecount > 0) ||
                // (devicepending && GameMode != -20). A scheduled countdown always runs, while
                // polling a pending selector pauses in mode -20.
                if (selectdevicecount > 0 || devicepending && GameMode != -20)
                {
                    // Counts down to 0 and stays there. A value of 30 set by the menu or by mode
                    // -20 opens the selector 30 frames later.
                    selectdevicecount--;
                    if (selectdevicecount < 0)
                    {
                        selectdevicecount = 0;
                    }
                    if (selectdevicecount == 0)
                    {
                        // Opens the storage-device selector only when the Guide is hidden, no
                        // device is held and no request is pending. On later frames the pending
                        // branch polls the same request.
                        if (Guide.IsVisible == false && gotDevice == false && devicepending == false)
                        {
                            IAresult = Guide.BeginShowStorageDeviceSelector(null, null);
                            devicepending = true;
                        }
                        else
                        {
                            if (devicepending == true)
                            {
                                // The selector is asynchronous. Each frame checks IsCompleted and
                                // calls EndShowStorageDeviceSelector only once the result is
                                // ready, so Update never blocks.
                                if (IAresult.IsCompleted == true)
                                {
                                    st_device = Guide.EndShowStorageDeviceSelector(IAresult);
                                    if (st_device != null)
                                    {
                                        if (st_device.IsConnected == true)
                                        {
                                            try
                                            {
                                                // gotDevice is set before any file work. The catch
                                                // block turns it back off if opening or loading
                                                // throws.
                                                gotDevice = true;
                                                devicepending = false;
                                                // Both highscore lists live in the "nicetry"
                                                // container. A missing list is created empty through
                                                // CreateEmptyHighScores, with the container disposed
                                                // before that call and reopened after it.
                                                StorageContainer container = st_device.OpenContainer("nicetry");
                                                string filename;
                                                filename = Path.Combine(container.Path, "hs1.lst");
                                                if (!File.Exists(filename))
                                                {
                                                    container.Dispose();
                                                    CreateEmptyHighScores("hs1.lst", st_device);
                                                    container = st_device.OpenContainer("nicetry");
                                                }
                                                filename = Path.Combine(container.Path, "hs2.lst");
                                                if (!File.Exists(filename))
                                                {
                                                    container.Dispose();
                                                    CreateEmptyHighScores("hs2.lst", st_device);
                                                    container = st_device.OpenContainer("nicetry");
                                                }
                                                // The container is closed before LoadHighScores,
                                                // which is given the device rather than the open
                                                // container.
                                                container.Dispose();
                                                akt_hs = LoadHighScores("hs1.lst", st_device);
                                                akt_hs2 = LoadHighScores("hs2.lst", st_device);
                                            }
                                            catch
                                            {
                                                // Any exception while opening, creating or loading
                                                // leaves no device and no pending request, so
                                                // choosing menu item 3 can schedule a new selection.
                                                gotDevice = false;
                                                devicepending = false;
                                                IAresult = null;
                                            }
                                        }
                                        else
                                        {
                                            // The device was disconnected by the time the selector
                                            // returned. The same reset applies.
                                            gotDevice = false;
                                            devicepending = false;
                                            IAresult = null;
                                        }
                                    }
                                    else
                                    {
                                        // No device was returned, so the state is reset the same
                                        // way.
                                        gotDevice = false;
                                        devicepending = false;
                                        IAresult = null;
                                    }
                                }
                            }
                        }
                    }
                }
                // Menu items grow by 0.03 per frame up to about 1.5 while selected and shrink back
                // toward 1 otherwise. From 1, a newly selected item reaches 1.5 in about 17
                // frames.
                if (GameMode == 1)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        if (MenueScale[i] < 1.5 && MenueSelected == i)
                        {
                            MenueScale[i] += 0.03f;
                        }
                        else if (MenueScale[i] > 1 && MenueSelected != i)
                        {
                            MenueScale[i] -= 0.03f;
                        }
                    }
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    // bildticker alternates 0, 1, 0, 1. Speed changes and the pause check act only
                    // on frames where it is 0, so they happen every other frame.
                    players[i].bildticker++;
                    if (players[i].bildticker == 2)
                    {
                        players[i].bildticker = 0;
                    }
                    // These are reset every unpaused frame. The play input and speed code further
                    // down set them again, so brakenow is true only on frames where a trigger is
                    // held, and speedinc is 2 only on frames where braking or slowmode applies.
                    players[i].speedinc = 1;
                    players[i].brakenow = false;
                    // While blinken_countdown runs, blinken flips between 0 and 1 each time
                    // blinken_count counts down to 0, and the count restarts at 15, so the flag
                    // toggles every 15 frames.
                    if (players[i].blinken_countdown > 0)
                    {
                        players[i].blinken_countdown--;
                        players[i].blinken_count--;
                        if (players[i].blinken_count == 0)
                        {
                            players[i].blinken_count = 15;
                            if (players[i].blinken == 1)
                            {
                                players[i].blinken = 0;
                            }
                            else
                            {
                                players[i].blinken = 1;
                            }
                        }
                    }
                    // During an explosion the sprite's Y drops by the current player_speed each
                    // frame until the count of frames runs out.
                    if (players[i].explosion_count > 0)
                    {
                        players[i].explosion_count--;
                        players[i].player_spriteposition_y -= players[i].player_speed;
                    }
                }
                // balkenalpha swings between 0.6 and 1 at 0.01 per frame, so about 40 frames in
                // each direction. The direction flips after the step that crosses a bound.
                if (balkenalpha_dir == 0)
                {
                    balkenalpha += 0.01f;
                }
                else
                {
                    balkenalpha -= 0.01f;
                }
                if (balkenalpha >= 1)
                {
                    balkenalpha_dir = 1;
                }
                else if (balkenalpha <= 0.6f)
                {
                    balkenalpha_dir = 0;
                }
                // A score display at alpha 1 fades out over 50 frames.
                for (int i = 0; i < numberofplayers; i++)
                {
                    if (players[i].score_alpha > 0)
                    {
                        players[i].score_alpha = players[i].score_alpha - 0.02f;
                    }
                }
                // hungry_alpha falls from 1 to below 0 in about 100 frames, then jumps back to 1,
                // making a sawtooth pulse.
                hungry_alpha -= 0.01f;
                if (hungry_alpha < 0)
                {
                    hungry_alpha = 1;
                }
                // The double negative gives 1 + hungry_alpha / 2, so the scale runs from 1.5 at
                // alpha 1 down to 1.0 at alpha 0. For example, alpha 0.5 gives 1.25.
                hungry_scale = 1 - (hungry_alpha / 2) * (-1);
                // cokeangel rocks between about -1 and 1 in steps of 0.1. It turns downward once
                // it exceeds 1 and upward once it reaches -1 or less.
                if (cokeangel_dir == 1)
                {
                    cokeangel += 0.1f;
                    if (cokeangel > 1)
                    {
                        cokeangel_dir = 0;
                    }
                }
                else
                {
                    cokeangel -= 0.1f;
                    if (cokeangel <= -1)
                    {
                        cokeangel_dir = 1;
                    }
                }
                // coinangel spins 0.1 radian per frame and is reset to 0 once it reaches 360
                // degrees. Since 2π / 0.1 ≈ 62.8, that happens on the 63rd step.
                coinangel += 0.1f;
                if (MathHelper.ToDegrees(coinangel) >= 360)
                {
                    coinangel = MathHelper.ToRadians(0);
                }
            }
            // Pads are read every frame, even when paused, so unpausing and disconnect handling
            // still work. The array index matches PlayerIndex One to Four, so a Controller_Nr of 0
            // to 3 names a port.
            GameControls[0] = GamePad.GetState(PlayerIndex.One);
            GameControls[1] = GamePad.GetState(PlayerIndex.Two);
            GameControls[2] = GamePad.GetState(PlayerIndex.Three);
            GameControls[3] = GamePad.GetState(PlayerIndex.Four);
            // Mode -20 already means no usable controller, so disconnects are only checked in
            // other modes.
            if (GameMode != -20)
            {
                // Player 0's pad is gone but player 1's is present: player 1's pad is handed to
                // player 0, the second slot is freed, both players stop and no name entry is left
                // pending. The menu selection and the mode -10 voice are reset as well.
                if (GameControls[players[0].Controller_Nr].IsConnected == false && GameControls[players[1].Controller_Nr].IsConnected == true)
                {
                    GameMode = 1;
                    players[0].Controller_Nr = players[1].Controller_Nr;
                    players[1].Connected = false;
                    players[0].player_isAlive = false;
                    players[1].player_isAlive = false;
                    players[0].input_need = false;
                    players[1].input_need = false;
                    MenueSelected = 0;
                    if (behindSEi != null && behindSEi.State != SoundState.Stopped) behindSEi.Stop();
                }
                // Checked after the hand-over above, which has already moved player 0 onto a
                // connected pad. This case therefore fires only when neither pad is connected, and
                // it waits in mode -20 for a new Start press.
                if (GameControls[players[0].Controller_Nr].IsConnected == false && GameControls[players[1].Controller_Nr].IsConnected == false)
                {
                    GameMode = -20;
                    players[0].player_isAlive = false;
                    players[1].player_isAlive = false;
                    players[0].Connected = false;
                    players[1].Connected = false;
                    players[0].input_need = false;
                    players[1].input_need = false;
                    MenueSelected = 0;
                    if (behindSEi != null && behindSEi.State != SoundState.Stopped) behindSEi.Stop();
                }
                // In a game with more than one player, losing player 1's pad ends the game for
                // both and returns to the menu.
                if (GameMode == 2 && numberofplayers != 1 && GameControls[players[1].Controller_Nr].IsConnected == false)
                {
                    GameMode = 1;
                    players[0].player_isAlive = false;
                    players[1].player_isAlive = false;
                    players[0].Connected = false;
                    players[1].Connected = false;
                    players[0].input_need = false;
                    players[1].input_need = false;
                    MenueSelected = 0;
                    if (behindSEi != null && behindSEi.State != SoundState.Stopped) behindSEi.Stop();
                }
                // In the menu, a lost second pad frees the second slot. The selection goes back to
                // item 0 because items 1 and 2 need a second player.
                if (GameControls[players[1].Controller_Nr].IsConnected == false && players[1].Connected == true && GameMode == 1)
                {
                    players[1].Connected = false;
                    MenueSelected = 0;
                }
            }
            if (gamePause == true)
            {
                // The pause latch is indexed by player slot here, as in the play code that sets
                // padup[i] to 0 when it pauses. The Start press that paused must therefore be
                // released before Start can resume the game.
                for (int i = 0; i < 4; i++)
                {
                    if (GameControls[players[i].Controller_Nr].IsConnected == true)
                    {
                        if (GameControls[players[i].Controller_Nr].Buttons.Start == ButtonState.Pressed && padup[i] == 1)
                        {
                            gamePause = false;
                            padup[i] = 0;
                        }
                        if (GameControls[players[i].Controller_Nr].Buttons.Start == ButtonState.Released)
                        {
                            padup[i] = 1;
                        }
                    }
                }
            }
            // Mode input runs unless a game is paused. Outside mode 2 it always runs.
            if (gamePause == false || GameMode != 2)
            {
                if (GameMode == -20)
                {
                    // The title waits for initscale to reach 1.2 before it takes input.
                    if (initscale >= 1.2)
                    {
                        // Any connected pad may claim player 0 with Start. If several press it in
                        // the same frame, the highest port number wins because later iterations
                        // overwrite Controller_Nr.
                        for (int i = 0; i < 4; i++)
                        {
                            if (GameControls[i].IsConnected == true)
                            {
                                if (GameControls[i].Buttons.Start == ButtonState.Pressed)
                                {
                                    players[0].Controller_Nr = i;
                                    players[0].Connected = true;
                                    // Clearing the latch keeps the same Start press from also
                                    // acting in the menu on the next frame.
                                    padup[i] = 0;
                                    GameMode = 1;
                                    // Without a storage device, the selector is scheduled 30
                                    // frames later.
                                    if (gotDevice == false)
                                    {
                                        selectdevicecount = 30;
                                    }
                                }
                            }
                        }
                    }
                }
                if (GameMode == -5)
                {
                    // Mode -5 is name entry for highscores. Each active player's pad is read, and
                    // in coop every edit goes to player 0.
                    for (int i = 0; i < numberofplayers; i++)
                    {
                        if (GameControls[players[i].Controller_Nr].IsConnected == true)
                        {
                            // A confirms the name. The latch stops a held A from confirming twice.
                            if (GameControls[players[i].Controller_Nr].Buttons.A == ButtonState.Pressed && padup[players[i].Controller_Nr] == 1)
                            {
                                padup[players[i].Controller_Nr] = 0;
                                int p = i;
                                if (coop == true)
                                {
                                    p = 0;
                                }
                                // The name string is built from the whole input_name array.
                                // last_input keeps its first three characters.
                                String thisname = new string(players[p].input_name);
                                players[p].last_input[0] = players[p].input_name[0];
                                players[p].last_input[1] = players[p].input_name[1];
                                players[p].last_input[2] = players[p].input_name[2];
                                // Outside coop, the name and score go into akt_hs at input_place.
                                // In coop they go into akt_hs2. Either write happens only if the
                                // player still needed to enter a name.
                                if (coop == false && players[p].input_need == true)
                                {
                                    akt_hs.PlayerName[players[p].input_place] = thisname;
                                    akt_hs.Score[players[p].input_place] = players[p].input_score;
                                }
                                else if (players[p].input_need)
                                {
                                    akt_hs2.PlayerName[players[p].input_place] = thisname;
                                    akt_hs2.Score[players[p].input_place] = players[p].input_score;
                                }
                                players[p].input_need = false;
                                // Outside coop, hs1.lst is saved once a device is held and neither
                                // player still needs to enter a name. Any non-coop case that
                                // reaches the else branch also fails that branch's test, so
                                // hs2.lst is written only in coop.
                                if (coop == false && gotDevice && players[0].input_need == false && players[1].input_need == false)
                                {
                                    if (st_device.IsConnected == true)
                                    {
                                        SaveHighScores(akt_hs, "hs1.lst", st_device);
                                    }
                                }
                                else
                                {
                                    if (gotDevice && players[0].input_need == false && players[1].input_need == false && st_device.IsConnected)
                                    {
                                        SaveHighScores(akt_hs2, "hs2.lst", st_device);
                                    }
                                }
                                // One player or coop returns to the menu at once. Two separate
                                // players return only after both names are done and both players
                                // are dead, so the first confirmation waits for the second.
                                if (numberofplayers == 1 || coop == true)
                                {
                                    GameMode = 1;
                                }
                                else if (numberofplayers == 2 && coop == false && players[0].input_need == false && players[1].input_need == false && players[0].player_isAlive == false && players[1].player_isAlive == false)
                                {
                                    GameMode = 1;
                                }
                            }
                            // Left moves the cursor over the three name positions and wraps from 0
                            // to 2. This acts only when the latch is open and the player still
                            // needs to enter a name, or in coop.
                            if (GameControls[players[i].Controller_Nr].DPad.Left == ButtonState.Pressed || GameControls[players[i].Controller_Nr].ThumbSticks.Right.X <= -0.5f)
                            {
                                if (padup[players[i].Controller_Nr] == 1)
                                {
                                    if (players[i].input_need == true || coop == true)
                                    {
                                        padup[players[i].Controller_Nr] = 0;
                                        int p = i;
                                        if (coop == true)
                                        {
                                            p = 0;
                                        }
                                        players[p].input_pos--;
                                        if (players[p].input_pos < 0)
                                        {
                                            players[p].input_pos = 2;
                                        }
                                    }
                                }
                            }
                            // Right moves the cursor and wraps from 2 back to 0.
                            if (GameControls[players[i].Controller_Nr].DPad.Right == ButtonState.Pressed || GameControls[players[i].Controller_Nr].ThumbSticks.Right.X >= 0.5f)
                            {
                                if (padup[players[i].Controller_Nr] == 1)
                                {
                                    if (players[i].input_need == true || coop == true)
                                    {
                                        padup[players[i].Controller_Nr] = 0;
                                        int p = i;
                                        if (coop == true)
                                        {
                                            p = 0;
                                        }
                                        players[p].input_pos++;
                                        if (players[p].input_pos > 2)
                                        {
                                            players[p].input_pos = 0;
                                        }
                                    }
                                }
                            }
                            // Up steps the letter at the cursor forward: 'Z' wraps to 'A', and any
                            // character outside A to Z becomes 'A'.
                            if (GameControls[players[i].Controller_Nr].DPad.Up == ButtonState.Pressed || GameControls[players[i].Controller_Nr].ThumbSticks.Right.Y >= 0.5f)
                            {
                                if (padup[players[i].Controller_Nr] == 1)
                                {
                                    if (players[i].input_need == true || coop == true)
                                    {
                                        padup[players[i].Controller_Nr] = 0;
                                        int p = i;
                                        if (coop == true)
                                        {
                                            p = 0;
                                        }
                                        switch (players[p].input_name[players[p].input_pos])
                                        {

                                            case 'A': players[p].input_name[players[p].input_pos] = 'B'; break;
                                            case 'B': players[p].input_name[players[p].input_pos] = 'C'; break;
                                            case 'C': players[p].input_name[players[p].input_pos] = 'D'; break;
                                            case 'D': players[p].input_name[players[p].input_pos] = 'E'; break;
                                            case 'E': players[p].input_name[players[p].input_pos] = 'F'; break;
                                            case 'F': players[p].input_name[players[p].input_pos] = 'G'; break;
                                            case 'G': players[p].input_name[players[p].input_pos] = 'H'; break;
                                            case 'H': players[p].input_name[players[p].input_pos] = 'I'; break;

                                            case 'I': players[p].input_name[players[p].input_pos] = 'J'; break;
                                            case 'J': players[p].input_name[players[p].input_pos] = 'K'; break;
                                            case 'K': players[p].input_name[players[p].input_pos] = 'L'; break;
                                            case 'L': players[p].input_name[players[p].input_pos] = 'M'; break;
                                            case 'M': players[p].input_name[players[p].input_pos] = 'N'; break;
                                            case 'N': players[p].input_name[players[p].input_pos] = 'O'; break;
                                            case 'O': players[p].input_name[players[p].input_pos] = 'P'; break;

                                            case 'P': players[p].input_name[players[p].input_pos] = 'Q'; break;
                                            case 'Q': players[p].input_name[players[p].input_pos] = 'R'; break;
                                            case 'R': players[p].input_name[players[p].input_pos] = 'S'; break;
                                            case 'S': players[p].input_name[players[p].input_pos] = 'T'; break;
                                            case 'T': players[p].input_name[players[p].input_pos] = 'U'; break;
                                            case 'U': players[p].input_name[players[p].input_pos] = 'V'; break;
                                            case 'V': players[p].input_name[players[p].input_pos] = 'W'; break;
                                            case 'W': players[p].input_name[players[p].input_pos] = 'X'; break;

                                            case 'X': players[p].input_name[players[p].input_pos] = 'Y'; break;
                                            case 'Y': players[p].input_name[players[p].input_pos] = 'Z'; break;
                                            case 'Z': players[p].input_name[players[p].input_pos] = 'A'; break;

                                            default: players[p].input_name[players[p].input_pos] = 'A'; break;

                                        }
                                    }
                                }
                            }

                            // Down steps the letter backward: 'A' wraps to 'Z', and any character
                            // outside A to Z becomes 'A'.
                            if (GameControls[players[i].Controller_Nr].DPad.Down == ButtonState.Pressed || GameControls[players[i].Controller_Nr].ThumbSticks.Right.Y <= -0.5f)
                            {
                                if (padup[players[i].Controller_Nr] == 1)
                                {
                                    if (players[i].input_need == true || coop == true)
                                    {
                                        padup[players[i].Controller_Nr] = 0;
                                        int p = i;
                                        if (coop == true)
                                        {
                                            p = 0;
                                        }
                                        switch (players[p].input_name[players[p].input_pos])
                                        {

                                            case 'A': players[p].input_name[players[p].input_pos] = 'Z'; break;
                                            case 'B': players[p].input_name[players[p].input_pos] = 'A'; break;
                                            case 'C': players[p].input_name[players[p].input_pos] = 'B'; break;
                                            case 'D': players[p].input_name[players[p].input_pos] = 'C'; break;
                                            case 'E': players[p].input_name[players[p].input_pos] = 'D'; break;
                                            case 'F': players[p].input_name[players[p].input_pos] = 'E'; break;
                                            case 'G': players[p].input_name[players[p].input_pos] = 'F'; break;
                                            case 'H': players[p].input_name[players[p].input_pos] = 'G'; break;

                                            case 'I': players[p].input_name[players[p].input_pos] = 'H'; break;
                                            case 'J': players[p].input_name[players[p].input_pos] = 'I'; break;
                                            case 'K': players[p].input_name[players[p].input_pos] = 'J'; break;
                                            case 'L': players[p].input_name[players[p].input_pos] = 'K'; break;
                                            case 'M': players[p].input_name[players[p].input_pos] = 'L'; break;
                                            case 'N': players[p].input_name[players[p].input_pos] = 'M'; break;
                                            case 'O': players[p].input_name[players[p].input_pos] = 'N'; break;
                                            case 'P': players[p].input_name[players[p].input_pos] = 'O'; break;

                                            case 'Q': players[p].input_name[players[p].input_pos] = 'P'; break;
                                            case 'R': players[p].input_name[players[p].input_pos] = 'Q'; break;
                                            case 'S': players[p].input_name[players[p].input_pos] = 'R'; break;
                                            case 'T': players[p].input_name[players[p].input_pos] = 'S'; break;
                                            case 'U': players[p].input_name[players[p].input_pos] = 'T'; break;
                                            case 'V': players[p].input_name[players[p].input_pos] = 'U'; break;
                                            case 'W': players[p].input_name[players[p].input_pos] = 'V'; break;
                                            case 'X': players[p].input_name[players[p].input_pos] = 'W'; break;

                                            case 'Y': players[p].input_name[players[p].input_pos] = 'X'; break;
                                            case 'Z': players[p].input_name[players[p].input_pos] = 'Y'; break;

                                            default: players[p].input_name[players[p].input_pos] = 'A'; break;
                                        }
                                    }
                                }
                            }
                            // The latch reopens only when all four directions and A are released
                            // and the right stick is back within ±0.2. Since a move needs ±0.5, a
                            // stick resting between 0.2 and 0.5 neither moves nor rearms.
                            if (GameControls[players[i].Controller_Nr].DPad.Down == ButtonState.Released && GameControls[players[i].Controller_Nr].DPad.Up == ButtonState.Released && GameControls[players[i].Controller_Nr].DPad.Left == ButtonState.Released && GameControls[players[i].Controller_Nr].DPad.Right == ButtonState.Released && GameControls[players[i].Controller_Nr].Buttons.A == ButtonState.Released && GameControls[players[i].Controller_Nr].ThumbSticks.Right.X >= -0.2f && GameControls[players[i].Controller_Nr].ThumbSticks.Right.X <= 0.2f && GameControls[players[i].Controller_Nr].ThumbSticks.Right.Y >= -0.2f && GameControls[players[i].Controller_Nr].ThumbSticks.Right.Y <= 0.2f)
                            {
                                padup[players[i].Controller_Nr] = 1;
                            }
                        }
                    }
                }
                // Mode -1 returns to the menu on A or B from any of the first four player slots'
                // pads. The latch must be open, so a press carried over from the menu is ignored.
                if (GameMode == -1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (GameControls[players[i].Controller_Nr].IsConnected == true)
                        {
                            if (GameControls[players[i].Controller_Nr].Buttons.A == ButtonState.Pressed || GameControls[players[i].Controller_Nr].Buttons.B == ButtonState.Pressed)
                            {
                                if (padup[players[i].Controller_Nr] == 1)
                                {
                                    GameMode = 1;
                                    padup[players[i].Controller_Nr] = 0;
                                }
                            }
                            else
                            {
                                if (GameControls[players[i].Controller_Nr].Buttons.A == ButtonState.Released && GameControls[players[i].Controller_Nr].Buttons.B == ButtonState.Released)
                                {
                                    padup[players[i].Controller_Nr] = 1;
                                }
                            }
                        }
                    }
                }
                // Play input for each live player whose pad is connected. padup[i] is indexed by
                // player slot here.
                if (GameMode == 2)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (players[i].player_isAlive && GameControls[players[i].Controller_Nr].IsConnected == true)
                        {
                            // An open Guide counts as a Start press, so opening the Guide during
                            // play tries to pause the game.
                            if (GameControls[players[i].Controller_Nr].Buttons.Start == ButtonState.Pressed || Guide.IsVisible)
                            {
                                if (padup[i] == 1 && players[0].bildticker == 0 && players[i].brakenow == true)
                                {
                                    players[i].brakenow = false;
                                }
                                else if (padup[i] == 1 && players[0].bildticker == 0 && players[1].bildticker == 0 && players[1].brakenow == false && players[0].brakenow == false)
                                {
                                    // The pause takes effect only on a frame where both players'
                                    // bildticker is 0 and neither is braking. Otherwise padup[i]
                                    // stays 1, and the held press is tried again on the next
                                    // frame.
                                    gamePause = true;
                                    padup[i] = 0;
                                }
                                else
                                {
                                    players[i].brakenow = false;
                                }
                            }
                            else if (GameControls[players[i].Controller_Nr].Triggers.Left >= 0.5 || GameControls[players[i].Controller_Nr].Triggers.Right >= 0.5)
                            {
                                // Braking needs brake left, no pause, both players' Start released
                                // and a hidden Guide, so braking and pausing never happen in the
                                // same frame. brake drops 2 per frame, clamped at 0, so a full 100
                                // lasts 50 frames.
                                if (players[i].player_isAlive && players[i].brake > 0 && gamePause == false && GameControls[players[0].Controller_Nr].Buttons.Start == ButtonState.Released && GameControls[players[1].Controller_Nr].Buttons.Start == ButtonState.Released && Guide.IsVisible == false)
                                {
                                    players[i].brakenow = true;
                                    players[i].brake = players[i].brake - 2;
                                    if (players[i].brake < 0)
                                    {
                                        players[i].brake = 0;
                                    }
                                }
                                else
                                {
                                    players[i].brakenow = false;
                                }
                            }
                            else
                            {
                                players[i].brakenow = false;
                            }
                            // Releasing Start reopens this player's pause latch.
                            if (GameControls[players[i].Controller_Nr].Buttons.Start == ButtonState.Released)
                            {
                                padup[i] = 1;
                            }
                            if (GameControls[players[i].Controller_Nr].Buttons.RightShoulder == ButtonState.Pressed || GameControls[players[i].Controller_Nr].Buttons.LeftShoulder == ButtonState.Pressed)
                            {
                                // A belch fires only when none is in flight (belchpos.X is -1) and
                                // at least 10 belch is stored. It costs 10.
                                if (players[i].belchpos.X == -1 && players[i].belch >= 10)
                                {
                                    Matrix matrix = Matrix.CreateRotationZ(players[i].player_angel);
                                    // Rotating (0, -1) by player_angel gives (sin a, -cos a). An
                                    // angle of 0 fires straight up the screen, and positive angles
                                    // lean right.
                                    players[i].belch_direktion = Vector2.Transform(new Vector2(0.0f, -1f), matrix);
                                    players[i].belch_angel = players[i].player_angel;
                                    players[i].belchpos.X = players[i].player_spriteposition;
                                    // Subtracting from screen_y turns the sprite height into a
                                    // screen Y, so a larger player_spriteposition_y sits higher on
                                    // screen.
                                    players[i].belchpos.Y = screen_y - players[i].player_spriteposition_y;
                                    players[i].belchfaktor = 1;
                                    players[i].belch = players[i].belch - 10;
                                    sound_belch.Play();
                                }
                            }
                            rightStickVector = GameControls[players[i].Controller_Nr].ThumbSticks.Right;
                            leftStickVector = GameControls[players[i].Controller_Nr].ThumbSticks.Left;
                            if (players[i].player_isAlive != false)
                            {
                                // Both sticks steer, adding up to 0.1 radian per frame each at
                                // full X deflection. Holding both fully to one side turns 0.2
                                // radian per frame.
                                players[i].player_angel += (rightStickVector.X * 10 * 0.01f);
                                players[i].player_angel += (leftStickVector.X * 10 * 0.01f);
                            }

                            // The heading is clamped to ±1.1 radian (about 63 degrees) from
                            // straight up.
                            if (players[i].player_angel < -1.1)
                            {
                                players[i].player_angel = -1.1f;
                            }
                            else if (players[i].player_angel > 1.1)
                            {
                                players[i].player_angel = 1.1f;
                            }
                        }
                    }
                }
                else if (GameMode == -10)
                {
                    // In mode -10, A or B on any connected pad skips the rest of the sequence,
                    // stops the voice and restarts the looping background song in the menu.
                    for (int i = 0; i < 4; i++)
                    {
                        if (GameControls[i].IsConnected == true)
                        {
                            if (GameControls[i].Buttons.A == ButtonState.Pressed || GameControls[i].Buttons.B == ButtonState.Pressed)
                            {
                                if (padup[i] == 1)
                                {
                                    padup[i] = 0;
                                    GameMode = 1;
                                    if (behindSEi != null && behindSEi.State != SoundState.Stopped) behindSEi.Stop();
                                    MediaPlayer.Stop();
                                    MediaPlayer.IsRepeating = true;
                                    MediaPlayer.Play(bgSong);
                                }
                            }
                        }
                        // This check sits outside the IsConnected test, so the latch of an
                        // unplugged port is reopened too.
                        if (GameControls[i].Buttons.A == ButtonState.Released && GameControls[i].Buttons.B == ButtonState.Released)
                        {
                            padup[i] = 1;
                        }
                    }
                }
                else if (GameMode == 1)
                {
                    // Menu input waits for initscale to reach 1.2 and reads all four ports
                    // directly.
                    if (initscale >= 1.2)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (GameControls[i].IsConnected == true)
                            {
                                if (padup[i] == 1)
                                {
                                    // Start on a port other than player 0's claims the second slot
                                    // while it is free.
                                    if (GameControls[i].Buttons.Start == ButtonState.Pressed && i != players[0].Controller_Nr && players[1].Connected == false)
                                    {
                                        players[1].Controller_Nr = i;
                                        players[1].Connected = true;
                                    }
                                    if (GameControls[i].Buttons.X == ButtonState.Pressed && Guide.IsTrialMode && Guide.IsVisible == false)
                                    {
                                        // In the trial version, X opens the Marketplace for the
                                        // gamer signed in on the pressing port. Ports 0 to 3 map
                                        // to PlayerIndex One to Four.
                                        SignedInGamer myGamer = Gamer.SignedInGamers[PlayerIndex.One];
                                        if (i == 0)
                                        {
                                            myGamer = Gamer.SignedInGamers[PlayerIndex.One];
                                        }
                                        else if (i == 1)
                                        {
                                            myGamer = Gamer.SignedInGamers[PlayerIndex.Two];
                                        }
                                        else if (i == 2)
                                        {
                                            myGamer = Gamer.SignedInGamers[PlayerIndex.Three];
                                        }
                                        else if (i == 3)
                                        {
                                            myGamer = Gamer.SignedInGamers[PlayerIndex.Four];
                                        }
                                        // The Marketplace is shown only for a signed-in gamer with
                                        // Live access and purchase rights. Otherwise, and if
                                        // showing it throws, the same error message box is opened.
                                        if (myGamer != null && myGamer.Privileges.AllowPurchaseContent && myGamer.IsSignedInToLive)
                                        {
                                            try
                                            {
                                                if (i == 0)
                                                {
                                                    Guide.ShowMarketplace(PlayerIndex.One);
                                                }
                                                else if (i == 1)
                                                {
                                                    Guide.ShowMarketplace(PlayerIndex.Two);
                                                }
                                                else if (i == 2)
                                                {
                                                    Guide.ShowMarketplace(PlayerIndex.Three);
                                                }
                                                else if (i == 3)
                                                {
                                                    Guide.ShowMarketplace(PlayerIndex.Four);
                                                }
                                            }
                                            catch
                                            {
                                                String title = "Purchase Nice Try";
                                                String message = "Please log in to your Xbox-Live Account to purchase Nice Try.";
                                                String[] buttons = { "Ok" };
                                                Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Error, null, null);
                                            }
                                        }
                                        else
                                        {
                                            String title = "Purchase Nice Try";
                                            String message = "Please log in to your Xbox-Live Account to purchase Nice Try.";
                                            String[] buttons = { "Ok" };
                                            Guide.BeginShowMessageBox(title, message, buttons, 0, MessageBoxIcon.Error, null, null);
                                        }
                                        // The X press is consumed in every case, so the navigation
                                        // and A checks below see a closed latch this frame.
                                        padup[i] = 0;
                                    }
                                    // Each check re-tests the latch because an earlier branch in
                                    // the same frame may already have consumed the press.
                                    if (GameControls[i].ThumbSticks.Left.Y < -0.5f || GameControls[i].ThumbSticks.Right.Y < -0.5f || GameControls[i].DPad.Down == ButtonState.Pressed)
                                    {
                                        if (padup[i] == 1)
                                        {
                                            MenueSelected++;
                                            if (MenueSelected > 5)
                                            {
                                                MenueSelected = 0;
                                            }
                                            // Items 1 and 2 are skipped while no second player is
                                            // connected. Going down, 0 goes to 1 and on to 3.
                                            // Going up, 3 goes to 2 and on to 0.
                                            if (MenueSelected == 1 || MenueSelected == 2)
                                            {
                                                if (players[1].Connected == false)
                                                {
                                                    MenueSelected = 3;
                                                }
                                            }
                                            padup[i] = 0;
                                        }
                                    }
                                    else if (GameControls[i].ThumbSticks.Left.Y > 0.5f || GameControls[i].ThumbSticks.Right.Y > 0.5f || GameControls[i].DPad.Up == ButtonState.Pressed)
                                    {
                                        if (padup[i] == 1)
                                        {
                                            MenueSelected--;
                                            if (MenueSelected < 0)
                                            {
                                                MenueSelected = 5;
                                            }
                                            if (MenueSelected == 1 || MenueSelected == 2)
                                            {
                                                if (players[1].Connected == false)
                                                {
                                                    MenueSelected = 0;
                                                }
                                            }
                                            padup[i] = 0;
                                        }
                                    }
                                    // A activates the selected item, and only if the latch is
                                    // still open after navigation.
                                    if (GameControls[i].Buttons.A == ButtonState.Pressed && padup[i] == 1)
                                    {
                                        if (MenueSelected == 0)
                                        {
                                            // lastgame records the choice: 0 for item 0, 2 for
                                            // item 1 and 1 for item 2. Only item 1 passes true as
                                            // InitGame's third argument.
                                            lastgame = 0;
                                            InitGame(2, 1, false);
                                            // The pad that pressed A becomes player 0's
                                            // controller, and player 0's old pad moves to the
                                            // second slot.
                                            if (i != players[0].Controller_Nr)
                                            {
                                                players[1].Controller_Nr = players[0].Controller_Nr;
                                                players[0].Controller_Nr = i;
                                            }
                                        }
                                        else if (MenueSelected == 1)
                                        {
                                            lastgame = 2;
                                            InitGame(2, 2, true);
                                        }
                                        else if (MenueSelected == 2)
                                        {
                                            lastgame = 1;
                                            InitGame(2, 2, false);
                                        }
                                        else if (MenueSelected == 3 && gotDevice == true)
                                        {
                                            // With a storage device, item 3 enters mode -1.
                                            // Without one, it schedules the device selector 30
                                            // frames later.
                                            GameMode = -1;
                                            padup[i] = 0;
                                        }
                                        else if (MenueSelected == 3 && gotDevice == false)
                                        {
                                            selectdevicecount = 30;
                                            padup[i] = 0;
                                        }
                                        else if (MenueSelected == 4)
                                        {
                                            // Item 4 starts the mode -10 sequence at picture 0 and
                                            // stops the music. The music stays off because the
                                            // restart delay does not arm in mode -10.
                                            behind_count = 0;
                                            behind_fillin = 0;
                                            behind_picture = Content.Load<Texture2D>("behind0");
                                            behindSE = Content.Load<SoundEffect>("behind_voice0");
                                            MediaPlayer.Stop();
                                            GameMode = -10;
                                            padup[i] = 0;
                                        }
                                        else if (MenueSelected == 5)
                                        {
                                            // Item 5 stops the music and exits.
                                            MediaPlayer.Stop();
                                            Exit();
                                        }
                                        padup[i] = 0;
                                    }
                                }
                                // The latch reopens when A and the D-pad are released and the left
                                // stick Y, right stick Y and right stick X are within ±0.2. Left
                                // stick X is not checked because menu navigation never reads it.
                                if (GameControls[i].Buttons.A == ButtonState.Released && GameControls[i].DPad.Right == ButtonState.Released && GameControls[i].DPad.Left == ButtonState.Released && GameControls[i].DPad.Down == ButtonState.Released && GameControls[i].DPad.Up == ButtonState.Released)
                                {
                                    if (GameControls[i].ThumbSticks.Left.Y > -0.2f && GameControls[i].ThumbSticks.Left.Y < 0.2f && GameControls[i].ThumbSticks.Right.Y > -0.2f && GameControls[i].ThumbSticks.Right.Y < 0.2f && GameControls[i].ThumbSticks.Right.X < 0.2f && GameControls[i].ThumbSticks.Right.X > -0.2f)
                                    {
                                        padup[i] = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // Per-player timers run in every unpaused mode, including the menu and name entry.
                for (int i = 0; i < numberofplayers; i++)
                {
                    // input_blink flips between 0 and 1 every 20 frames.
                    players[i].input_blinkcount--;
                    if (players[i].input_blinkcount <= 0)
                    {
                        players[i].input_blinkcount = 20;
                        players[i].input_blink++;
                        if (players[i].input_blink > 1)
                        {
                            players[i].input_blink = 0;
                        }
                    }
                    // Brake is paid in gradually, 0.5 per frame from incbrake, and capped at 100.
                    // An incbrake of 10 adds 10 brake over 20 frames.
                    if (players[i].incbrake > 0)
                    {
                        players[i].brake = players[i].brake + 0.5f;
                        players[i].incbrake = players[i].incbrake - 0.5f;
                        if (players[i].brake > 100)
                        {
                            players[i].brake = 100;
                        }
                    }
                    // Belch refills the same way, 0.5 per frame, capped at 100.
                    if (players[i].incbelch > 0)
                    {
                        players[i].belch = players[i].belch + 0.5f;
                        players[i].incbelch = players[i].incbelch - 0.5f;
                        if (players[i].belch > 100)
                        {
                            players[i].belch = 100;
                        }
                    }
                    if (players[i].belchpos.X != -1)
                    {
                        // A belch in flight moves 15 units per frame along its direction.
                        players[i].belchpos.X = players[i].belchpos.X + players[i].belch_direktion.X * 15;
                        players[i].belchpos.Y = players[i].belchpos.Y + players[i].belch_direktion.Y * 15;
                        // belchfaktor grows by 22% per frame. Starting from 1, it passes 1280 on
                        // the 36th frame and is clamped there.
                        players[i].belchfaktor = players[i].belchfaktor * 1.22f;
                        if (players[i].belchfaktor > 1280)
                        {
                            players[i].belchfaktor = 1280;
                        }
                        // Leaving the Y range -20 to 740 ends the belch. Setting X to -1 marks the
                        // slot free for the next shot.
                        if (players[i].belchpos.Y < -20 || players[i].belchpos.Y > 740)
                        {
                            players[i].belchpos.X = -1;
                        }
                    }
                    // These power-up timers lose 0.25 per frame, so a value of 10 lasts 40 frames.
                    if (players[i].speedmode > 0)
                    {
                        players[i].speedmode -= 0.25f;
                    }
                    if (players[i].mirrormode > 0)
                    {
                        players[i].mirrormode -= 0.25f;
                    }
                    if (players[i].slowmode > 0)
                    {
                        players[i].slowmode -= 0.25f;
                    }
                    // invisible_count falls 0.004 per frame while more than 5 invisible remains.
                    // In the last 5 units it is recomputed as (5 - invisible) * 0.2, climbing 0.05
                    // per frame.
                    if (players[i].invisible > 0)
                    {
                        players[i].invisible = players[i].invisible - 0.25f;
                        if(players[i].invisible > 5)
                        {
                            players[i].invisible_count = players[i].invisible_count - 0.004f;
                            if (players[i].invisible_count < 0)
                            {
                                players[i].invisible_count = 0f;
                            }
                        }
                        else
                        {
                            // Example: at invisible 2.5 the count is 0.5, and the final step to 0
                            // gives 1.
                            players[i].invisible_count = (5 - players[i].invisible) * 0.2f;
                        }
                    }
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    // multicount grows while multi is active. Once it reaches 100, multi is
                    // switched off. multicount itself is not reset here.
                    if (players[i].multi > 0)
                    {
                        players[i].multicount++;
                    }
                    if (players[i].multicount >= 100)
                    {
                        players[i].multi = 0;
                    }
                    // Speed changes only on frames where bildticker is 0. Braking halves the
                    // forward speed to 4 and sets speedinc to 2, so on those frames the sideways
                    // step of 4 × 2 matches the normal 8 × 1.
                    if (players[i].brake > 0 && players[i].brakenow == true && players[i].bildticker == 0)
                    {

                        // In coop both players share one pace, so one braking player slows the
                        // partner too.
                        if (coop == false)
                        {
                            players[i].player_speed = 4;
                            players[i].speedinc = 2;
                        }
                        else
                        {
                            players[i].player_speed = 4;
                            players[i].speedinc = 2;
                            int p = 1;
                            if (i == 1)
                            {
                                p = 0;
                            }
                            players[p].player_speed = 4;
                            players[p].speedinc = 2;
                        }
                    }
                    else if (players[i].slowmode > 0 && players[i].bildticker == 0)
                    {
                        // slowmode gives the same speed 4 and speedinc 2, for this player only.
                        players[i].player_speed = 4;
                        players[i].speedinc = 2;
                    }
                    else if (players[i].bildticker == 0 && coop == false)
                    {
                        // Normal forward speed outside coop is 8.
                        players[i].player_speed = 8;
                    }
                    else if (players[i].bildticker == 0 && coop == true && players[0].brakenow == false && players[0].brakenow == false)
                    {
                        // In coop both players return to 8 only while player 0 is not braking.
                        // When both are processed, the last player handled in the loop decides the
                        // shared speed.
                        players[i].player_speed = 8;
                        int p = 1;
                        if (i == 1)
                        {
                            p = 0;
                        }
                        players[p].player_speed = 8;
                    }
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    if (players[i].player_isAlive == true)
                    {
                        // Shrinking lowers the sprite 2 per frame. Without growth the 0.15 drift
                        // also applies, so the total is 2.15 per frame.
                        if (players[i].player_shrink > 0)
                        {
                            players[i].player_shrink = players[i].player_shrink - 2f;// Verkleinern

                            players[i].player_spriteposition_y = players[i].player_spriteposition_y - 2f;
                        }
                        // Growing raises the sprite 1.5 per frame up to 500. The slow downward
                        // drift of 0.15 per frame applies only when not growing.
                        if (players[i].player_grow > 0)
                        {
                            players[i].player_grow = players[i].player_grow - 1.5f;// Vergrößern
                            players[i].player_spriteposition_y = players[i].player_spriteposition_y + 1.5f;
                            if (players[i].player_spriteposition_y >= 500)
                            {
                                players[i].player_spriteposition_y = 500;
                            }
                        }
                        else
                        {
                            players[i].player_spriteposition_y -= 0.15f;
                        }
                        // Reaching 21 or lower kills the player once. Setting explosion_count to
                        // 15 both starts the explosion and keeps this check from firing again for
                        // those frames.
                        if (players[i].player_spriteposition_y <= 20 + 1 && players[i].explosion_count == 0)
                        {
                            sound_death.Play();
                            CheckDeath(i);
                            players[i].explosion_count = 15;
                        }
                    }
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    // && binds tighter than ||, so the count runs while this player is alive, or
                    // in coop while player 1 is alive.
                    if (players[i].player_isAlive || coop == true && players[1].player_isAlive)
                    {
                        players[i].levelcount--;
                    }
                    if (coop == true)
                    {
                        // In coop, player 1's level timer is copied from player 0's after each
                        // step, so both show the same count.
                        players[1].levelcount = players[0].levelcount;
                    }
                    // Each time levelcount reaches 0, the level advances. level wraps to 0 past
                    // maxlevel, while levelabsolut keeps counting.
                    if (players[i].levelcount == 0)
                    {
                        players[i].level++;
                        players[i].levelabsolut++;
                        if (players[i].level > maxlevel)
                        {
                            players[i].level = 0;
                        }
                        // After the last level, the reused slot's parameters are overwritten with
                        // the final level's. leveldata is shared and is not restored here, so laps
                        // after the first keep the final level's difficulty.
                        if (players[i].levelabsolut > maxlevel)
                        {
                            leveldata[players[i].level].coke = leveldata[maxlevel].coke;
                            leveldata[players[i].level].death = leveldata[maxlevel].death;
                            leveldata[players[i].level].goodie = leveldata[maxlevel].goodie;
                            leveldata[players[i].level].poison = leveldata[maxlevel].poison;
                            leveldata[players[i].level].setsth = leveldata[maxlevel].setsth;
                            leveldata[players[i].level].minwidth = leveldata[maxlevel].minwidth;
                            
                        }
                        players[i].floadto = leveldata[players[i].level].usetex;//This helps to choose the floor texture
                        players[i].floadto_alpha = 0;
                        // The next level's length comes from the table.
                        players[i].levelcount = leveldata[players[i].level].levelcount;
                    }
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    // A pending floor texture (floadto not 0) fades in at 0.003 per frame, about
                    // 334 frames from 0.
                    if (players[i].floadto_alpha < 1 && players[i].floadto != 0)
                    {
                        players[i].floadto_alpha += 0.003f;
                        if (players[i].floadto_alpha >= 1)
                        {
                            players[i].floadto_alpha = 0;
                            players[i].usetex = players[i].floadto;
                            // When the fade completes, every nonzero cell of the 31 × 24 terrain
                            // grid takes the new texture value, and empty cells stay 0.
                            for (int y = 23; y >= 0; y--)
                            {
                                for (int x = 0; x < 31; x++)
                                {
                                    if (terrain[i].feld[x, y] != 0)
                                    {
                                        terrain[i].feld[x, y] = players[i].floadto;
                                    }
                                }

                            }
                            // A floadto of 0 means no change is pending, so texture value 0 cannot
                            // be faded in this way.
                            players[i].floadto = 0;
                        }
                    }
                }
                if (gamePause == false)
                {
                    // All four slots scroll forward by their speed, whether or not they are in
                    // play.
                    players[0].player_position.Y = players[0].player_position.Y + players[0].player_speed;
                    players[1].player_position.Y = players[1].player_position.Y + players[1].player_speed;
                    players[2].player_position.Y = players[2].player_position.Y + players[2].player_speed;
                    players[3].player_position.Y = players[3].player_position.Y + players[3].player_speed;
                }
                for (int i = 0; i < numberofplayers; i++)
                {
                    // New terrain is built each time the scroll position lands on a multiple of
                    // 40. At speed 8 from a multiple of 40, that is every 5 frames. In coop only
                    // player 0 builds it, since both use one scroll.
                    if (players[i].player_position.Y % 40 == 0 && coop == false)
                    {
                        CreateTerrain(i);
                    }
                    else if (players[i].player_position.Y % 40 == 0 && coop == true && i == 0)
                    {
                        CreateTerrain(i);
                    }
                    if (players[i].player_isAlive)
                    {
                        // The outer loop repeats a one-slot shift four times, moving the 300-entry
                        // body history back by 4. The body then holds the last 75 frames.
                        for (int y = 0; y <= 3; y++) //Move the body backwards
                        {
                            for (int x = 299; x > 0; x--)
                            {
                                playerbody[i].position[x] = playerbody[i].position[x - 1];
                                playerbody[i].angel[x] = playerbody[i].angel[x - 1];
                            }
                        }
                        // The four freed slots all get the current head X and heading, so each
                        // frame adds four identical samples.
                        for (int y = 0; y <= 3; y++)
                        {
                            playerbody[i].position[y] = new Vector2(screen_x / 2 + players[i].player_spriteposition, 0);
                            playerbody[i].angel[y] = players[i].player_angel;
                        }
                        // mm flips the sideways direction while mirrormode is active.
                        int mm = 1;
                        if (players[i].mirrormode > 0)
                        {
                            mm = -1;
                        }

                        if (players[i].speedmode > 0)
                        {
                            // Sideways step is direction.X × speed × speedinc, doubled in
                            // speedmode. Example: direction.X 0.5 at speed 8 with speedinc 1 moves
                            // 4, speedmode makes it 8, and mirrormode makes it -4.
                            players[i].player_spriteposition = players[i].player_spriteposition + (players[i].player_direction.X * players[i].player_speed * players[i].speedinc * 2 * mm);
                        }
                        else
                        {
                            players[i].player_spriteposition = players[i].player_spriteposition + (players[i].player_direction.X * players[i].player_speed * players[i].speedinc * mm);
                        }
                        // Camera and collision run after the new position is set, so they see this
                        // frame's move.
                        UpdateCamera(i);
                        CheckCollision(i);
                    }
                }
            }
            // Lets the XNA base class update its registered game components.
            base.Update(gameTime);
        }
    }
}
