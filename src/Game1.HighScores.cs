/*
 * Keeps two ten-entry high-score tables, akt_hs for single play and akt_hs2 for co-op, and draws
 * everything around them: both tables, the name-entry screen, last-game scores, the hint line, the
 * trial message, the splash and the press-start prompt. CheckDeath finds the first rank a dying
 * player's score beats, shifts the lower rows down, writes the score and sets the player's input_*
 * fields. In co-op, or when both competitive players are dead, it also sets GameMode to -5;
 * DrawInputHS then renders the three-letter entry from those input_* fields. LoadHighScores reads
 * the XML file from the "nicetry" storage container. If that file cannot be deserialized, it
 * rebuilds a default table through CreateEmptyHighScores and SaveHighScores, then reads again. The
 * Draw* methods only queue SpriteBatch draws, so XNA requires them to run between
 * spriteBatch.Begin and End.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace SpaceWorm2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Draws panel hs1 on the left with the akt_hs rows and panel hs2 on the right with the
        /// akt_hs2 rows. Both tables use the same layout: ten rows 52 px apart starting 68 px below
        /// the panel top, names left-aligned at 0.8 scale, scores right-aligned. For example, if
        /// screen_y were 720 and hs1 600 px tall, vpos would be 60 and the first row would sit at y
        /// 128.
        /// </summary>
        public void DrawHighScore()
        {
            // Centres hs1 vertically. hs2 is drawn at the same vpos and the right table uses the
            // same top, so both columns line up row for row.
            int vpos = (screen_y / 2 - hs1.Height / 2);
            int top = vpos+68;

            spriteBatch.Draw(hs1, new Vector2(90, vpos),
                    new Rectangle(0, 0, hs1.Width, hs1.Height), Color.White, 0f,
                    new Vector2(0, 0), 1f, SpriteEffects.None, 0.05f);

            int charpos;
            int pos_x;
            int i;
            string s;
            int j;
            int y;

            // Exactly ten rows are read, so PlayerName and Score in akt_hs must each hold at least
            // ten entries or the indexing throws.
            for (y = 0; y < 10; y++)
            {

                charpos = 0;
                pos_x = 0;

                // Only the first three characters of a name are drawn. A shorter name draws fewer
                // glyphs; a longer one is cut to three.
                for (i = 0; i < 3; i++)
                {
                    if (i < akt_hs.PlayerName[y].Length)
                    {
                        // Maps uppercase A to Z onto glyph indices 0 to 25. Any other character,
                        // such as lowercase, a digit or a space, falls to index 27, so chara_tex
                        // needs at least 28 textures. Index 26 is never chosen by this mapping.
                        switch (akt_hs.PlayerName[y].Substring(i, 1))
                        {
                            case "A":
                                charpos = 0;
                                break;

                            case "B":
                                charpos = 1;
                                break;

                            case "C":
                                charpos = 2;
                                break;

                            case "D":
                                charpos = 3;
                                break;

                            case "E":
                                charpos = 4;
                                break;

                            case "F":
                                charpos = 5;
                                break;

                            case "G":
                                charpos = 6;
                                break;

                            case "H":
                                charpos = 7;
                                break;

                            case "I":
                                charpos = 8;
                                break;

                            case "J":
                                charpos = 9;
                                break;

                            case "K":
                                charpos = 10;
                                break;

                            case "L":
                                charpos = 11;
                                break;

                            case "M":
                                charpos = 12;
                                break;

                            case "N":
                                charpos = 13;
                                break;

                            case "O":
                                charpos = 14;
                                break;

                            case "P":
                                charpos = 15;
                                break;

                            case "Q":
                                charpos = 16;
                                break;

                            case "R":
                                charpos = 17;
                                break;

                            case "S":
                                charpos = 18;
                                break;

                            case "T":
                                charpos = 19;
                                break;

                            case "U":
                                charpos = 20;
                                break;

                            case "V":
                                charpos = 21;
                                break;

                            case "W":
                                charpos = 22;
                                break;

                            case "X":
                                charpos = 23;
                                break;

                            case "Y":
                                charpos = 24;
                                break;

                            case "Z":
                                charpos = 25;
                                break;

                            default:
                                charpos = 27;
                                break;
                        }

                        // Letters start at x 190 and are drawn at 0.8 scale with layer depth 0.04,
                        // against 0.05 for the panel behind them.
                        spriteBatch.Draw(chara_tex[charpos], new Vector2(190 + pos_x, top + (y * 52)),
                                new Rectangle(0, 0, chara_tex[charpos].Width, chara_tex[charpos].Height),
                                Color.White, 0f, new Vector2(0, 0), 0.8f,
                                SpriteEffects.None, 0.04f);

                        // The advance uses the scaled width plus a 5 px gap, so the glyphs
                        // actually drawn stay evenly spaced. For example, a 40 px glyph advances
                        // 32 + 5 = 37 px.
                        pos_x = pos_x + (int)(chara_tex[charpos].Width * 0.8f) + 5;

                    }

                }

                // The score is turned into its decimal digits. Each character is later parsed back
                // to an int and used as an index into char_tex, so scores are expected to be
                // non-negative, making every character a digit 0 to 9.
                s = "" + akt_hs.Score[y];

                pos_x = 0;

                // Digits are walked from last to first so the number grows leftwards from a fixed
                // right edge at x 590. For example, with 30 px digit textures, "900" puts its last
                // 0 at 560, the middle 0 at 530 and the 9 at 500.
                for (j = s.Length - 1; j >= 0; j--)
                {

                    charpos = System.Convert.ToInt32(s.Substring(j, 1));

                    spriteBatch.Draw(char_tex[charpos], new Vector2(590 - pos_x - char_tex[charpos].Width, top + (y * 52)), new Rectangle(0, 0, char_tex[charpos].Width, char_tex[charpos].Height), Color.White, 0f, new Vector2(0, 0), 0.8f, SpriteEffects.None, 0.04f);

                    // Digit spacing advances by the unscaled texture width, unlike the name
                    // letters above.
                    pos_x = pos_x + char_tex[charpos].Width;
                }
            }



            // Mirrors hs1: hs1 sits 90 px from the left edge, and this panel's right side sits 90
            // px from the right edge.
            spriteBatch.Draw(hs2, new Vector2(screen_x - hs2.Width - 90, vpos),
                    new Rectangle(0, 0, hs2.Width, hs2.Height), Color.White, 0f,
                    new Vector2(0, 0), 1f, SpriteEffects.None, 0.05f);


            // Same row layout as the first table but for akt_hs2. Names start at x 795 and scores
            // are right-aligned on x 1180.
            for (y = 0; y < 10; y++)
            {

                charpos = 0;
                pos_x = 0;

                for (i = 0; i < 3; i++)
                {
                    if (i < akt_hs2.PlayerName[y].Length)
                    {
                        switch (akt_hs2.PlayerName[y].Substring(i, 1))
                        {
                            case "A":
                                charpos = 0;
                                break;

                            case "B":
                                charpos = 1;
                                break;

                            case "C":
                                charpos = 2;
                                break;

                            case "D":
                                charpos = 3;
                                break;

                            case "E":
                                charpos = 4;
                                break;

                            case "F":
                                charpos = 5;
                                break;

                            case "G":
                                charpos = 6;
                                break;

                            case "H":
                                charpos = 7;
                                break;

                            case "I":
                                charpos = 8;
                                break;

                            case "J":
                                charpos = 9;
                                break;

                            case "K":
                                charpos = 10;
                                break;

                            case "L":
                                charpos = 11;
                                break;

                            case "M":
                                charpos = 12;
                                break;

                            case "N":
                                charpos = 13;
                                break;

                            case "O":
                                charpos = 14;
                                break;

                            case "P":
                                charpos = 15;
                                break;

                            case "Q":
                                charpos = 16;
                                break;

                            case "R":
                                charpos = 17;
                                break;

                            case "S":
                                charpos = 18;
                                break;

                            case "T":
                                charpos = 19;
                                break;

                            case "U":
                                charpos = 20;
                                break;

                            case "V":
                                charpos = 21;
                                break;

                            case "W":
                                charpos = 22;
                                break;

                            case "X":
                                charpos = 23;
                                break;

                            case "Y":
                                charpos = 24;
                                break;

                            case "Z":
                                charpos = 25;
                                break;

                            default:
                                charpos = 27;
                                break;
                        }

                        // Same A to Z mapping and 0.8-scale letter spacing as the left table,
                        // shifted to the right column.
                        spriteBatch.Draw(chara_tex[charpos], new Vector2(795 + pos_x, top + (y * 52)),
                                new Rectangle(0, 0, chara_tex[charpos].Width, chara_tex[charpos].Height),
                                Color.White, 0f, new Vector2(0, 0), 0.8f,
                                SpriteEffects.None, 0.04f);

                        pos_x = pos_x + (int)(chara_tex[charpos].Width * 0.8f) + 5;
                    }

                }

                pos_x = 0;

                s = "" + akt_hs2.Score[y];

                for (j = s.Length - 1; j >= 0; j--)
                {

                    // Same digit-to-index parse as the left table, so akt_hs2 scores must also be
                    // non-negative.
                    charpos = System.Convert.ToInt32(s.Substring(j, 1));

                    spriteBatch.Draw(char_tex[charpos], new Vector2(1180 - pos_x - char_tex[charpos].Width, top + (y * 52)), new Rectangle(0, 0, char_tex[charpos].Width, char_tex[charpos].Height), Color.White, 0f, new Vector2(0, 0), 0.8f, SpriteEffects.None, 0.04f);

                    pos_x = pos_x + char_tex[charpos].Width;
                }

            }

        }

        /// <summary>
        /// Builds the default table: names "AAA" to "JJJ", level 1, scores from 1000 down to 100 in
        /// steps of 100, and saves it under filename. The descending order matters because
        /// CheckDeath scans from index 0 and takes the first stored score the player beats.
        /// </summary>
        public static void CreateEmptyHighScores(String filename, StorageDevice empty_device)
        {
            // The assignments below use indices 0 to 9, so the arrays built by this constructor
            // must hold at least ten entries.
            HighScoreData data = new HighScoreData(10);

            data.PlayerName[0] = "AAA";
            data.Level[0] = 1;
            data.Score[0] = 1000;

            data.PlayerName[1] = "BBB";
            data.Level[1] = 1;
            data.Score[1] = 900;

            data.PlayerName[2] = "CCC";
            data.Level[2] = 1;
            data.Score[2] = 800;

            data.PlayerName[3] = "DDD";
            data.Level[3] = 1;
            data.Score[3] = 700;

            data.PlayerName[4] = "EEE";
            data.Level[4] = 1;
            data.Score[4] = 600;

            data.PlayerName[5] = "FFF";
            data.Level[5] = 1;
            data.Score[5] = 500;

            data.PlayerName[6] = "GGG";
            data.Level[6] = 1;
            data.Score[6] = 400;

            data.PlayerName[7] = "HHH";
            data.Level[7] = 1;
            data.Score[7] = 300;

            data.PlayerName[8] = "III";
            data.Level[8] = 1;
            data.Score[8] = 200;

            data.PlayerName[9] = "JJJ";
            data.Level[9] = 1;
            data.Score[9] = 100;

            // Any failure inside SaveHighScores is swallowed, so this method gives no sign of
            // whether the default file was written.
            SaveHighScores(data, filename, empty_device);
        }

        /// <summary>
        /// Writes data as XML to filename inside the "nicetry" container of save_device. Every
        /// exception, from opening the container through serializing, is caught and discarded, so
        /// the caller cannot tell whether the save succeeded.
        /// </summary>
        public static void SaveHighScores(HighScoreData data, string filename, StorageDevice save_device)
        {
            try
            {
                // Open a storage container.

                StorageContainer container = save_device.OpenContainer("nicetry");

                // Get the path of the save game.

                string filePath = Path.Combine(container.Path, filename);

                // Starts as null so the finally block can tell whether File.Open succeeded before
                // closing anything.
                FileStream stream = null;

                //save the data to the stream

                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so a smaller
                    // table never leaves stale XML at the end of the file.
                    stream = File.Open(filePath, FileMode.Create);
                    XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));

                    serializer.Serialize(stream, data);
                }

                catch
                {
                }

                finally
                {
                    // The stream is closed before the container is disposed. This finally block
                    // runs whether or not serialization threw.
                    if (stream != null)
                        stream.Close();

                    container.Dispose();
                }

            }
            catch { }
        }

        /// <summary>
        /// Returns the stored table when it deserializes. If the file is absent, or the container
        /// or file cannot be opened, it returns the freshly constructed HighScoreData(10) instead.
        /// If deserialization fails, it overwrites the file with the defaults and calls itself
        /// again to read them back.
        /// </summary>
        public static HighScoreData LoadHighScores(String filename, StorageDevice load_device)
        {
            // Create an empty new HighScoreData.

            HighScoreData data = new HighScoreData(10);

            // The outer catch hands back the constructor-built object, so every failure to reach
            // the file still yields a non-null table.
            try
            {
                // Open a storage container.

                StorageContainer container = load_device.OpenContainer("nicetry");

                // Get the path of the save game.

                string filePath = Path.Combine(container.Path, filename);

                // Check to see whether the save exists.

                if (File.Exists(filePath))
                {
                    // Open the file.

                    FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);

                    // The stream is opened before this try, so the finally block below can close
                    // it on both the success and the failure paths.
                    try
                    {
                        // Read the data from the file.

                        XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));

                        // On success, the deserialized object replaces the empty one created
                        // above.
                        data = (HighScoreData)serializer.Deserialize(stream);
                    }
                    catch
                    {
                        // If load of data fails, create a file with an empty highscoedata and load that

                        stream.Close();
                        // Releases this call's stream and container before CreateEmptyHighScores
                        // opens its own container to write the defaults.
                        container.Dispose();
                        CreateEmptyHighScores(filename, load_device);
                        container.Dispose();
                        // Reads the newly written defaults back through a fresh call. Its result
                        // becomes this call's return value after the finally block runs.
                        data = LoadHighScores(filename, load_device);


                    }
                    finally
                    {
                        // Stream.Close may be called on an already closed stream, so this also
                        // runs safely on the failure path, which has closed the stream already.
                        stream.Close();
                    }

                    // Releases the container after a completed read, before the table is returned.
                    container.Dispose();

                    return data;
                }

                else
                {
                    // No file yet: nothing is created here, and the caller gets the
                    // constructor-built table.
                    container.Dispose();
                    return data;
                }
            }

            catch
            {
                return data;
            }

        }

        /// <summary>
        /// Marks the player dead. Outside co-op, or in co-op once the partner is already dead, it
        /// also ranks the score. Competitive play uses that player's own score against akt_hs;
        /// co-op uses the combined score against akt_hs2 and files the entry under player 0. When
        /// the score ranks, the method makes room in the table, records the score and arms that
        /// player's name entry.
        /// </summary>
        public void CheckDeath(int for_player) //player must die so Show Scores
        {
            //Sterben ist Spieler 2 sind Tod oder koop einer von beiden
            if ((!coop) || (!players[0].player_isAlive && for_player == 1) || (!players[1].player_isAlive && for_player == 0))
            {
                // Stays -1 outside co-op. It is only compared against akt_hs2 when coop is true,
                // and is otherwise only shown in the window title.
                int gesamt_score = -1;

                // The player who actually died is marked dead before for_player may be redirected
                // to player 0 below.
                players[for_player].player_isAlive = false;

                if (coop)
                {
                    // In co-op the shared entry always belongs to player 0, whichever partner died
                    // last.
                    for_player = 0;
                    gesamt_score = players[0].score + players[1].score;
                }

                Window.Title = players[0].score + " / " + players[1].score + " / " + (gesamt_score);

                // Becomes the first index whose stored score is strictly beaten, or stays -1 if
                // the score beats none of the ten. For example, against the default table, 850
                // gives index 2 (the 800 row). An equal score does not displace: 800 gives index
                // 3.
                int lowest_hs = -1;

                //Hightscore Checken

                for (int i = 0; i < 10; i++)
                {
                    // The lowest_hs == -1 test keeps the first, and so highest, rank found. Later,
                    // lower rows are also beaten but must not overwrite it.
                    if (players[for_player].score > akt_hs.Score[i] && lowest_hs == -1 && (!coop))
                    {
                        lowest_hs = i;
                    }

                    if (gesamt_score > akt_hs2.Score[i] && lowest_hs == -1 && coop)
                    {
                        lowest_hs = i;
                    }
                }

                // Runs from the bottom row upwards so each row is copied down before it is
                // overwritten. The old last row drops off the table. Only Score and PlayerName
                // move; the Level entries stay where they are.
                if (lowest_hs != -1)
                {
                    //Platz freimachen
                    for (int i = 9; i > lowest_hs; i--)
                    {
                        if (!coop)
                        {
                            akt_hs.Score[i] = akt_hs.Score[i - 1];
                            akt_hs.PlayerName[i] = akt_hs.PlayerName[i - 1];
                        }
                        else
                        {
                            akt_hs2.Score[i] = akt_hs2.Score[i - 1];
                            akt_hs2.PlayerName[i] = akt_hs2.PlayerName[i - 1];
                        }

                    }

                    // Arms name entry: cursor on the first letter, input_need set, target rank
                    // stored. PlayerName at that rank still holds the name shifted down from it
                    // until the entry is completed.
                    players[for_player].input_pos = 0;
                    players[for_player].input_need = true;
                    players[for_player].input_place = lowest_hs;


                    if (!coop)
                    {
                        // input_score is kept so that, when both competitive players are dead,
                        // their two entries can be compared below.
                        players[for_player].input_score = players[for_player].score;


                        akt_hs.Score[lowest_hs] = players[for_player].score;
                    }
                    else
                    {
                        // In co-op the combined score is stored on player 0, matching the table
                        // row written next.
                        players[for_player].input_score = gesamt_score;

                        akt_hs2.Score[lowest_hs] = gesamt_score;
                    }


                    //Falls CO-OP oder im Einzelspielermodus mit Hightscoreinträgung weitermachen
                    if (coop || numberofplayers == 1)
                    {
                        // In co-op or single play the name-entry mode starts at once. In
                        // two-player competitive play with one player still alive, input_need is
                        // set but GameMode is left unchanged.
                        GameMode = -5;
                    }
                    //zwei Spieler und beide tot
                    else if (numberofplayers == 2 && players[0].player_isAlive == false && players[1].player_isAlive == false)
                    {
                        // Player 0 died second with a higher score, so player 0's row went in at
                        // or above player 1's earlier row and pushed it down one place. An equal
                        // score lands below the earlier one, because only a strictly beaten score
                        // is displaced, so ties need no shift.
                        if (players[0].input_score > players[1].input_score && players[1].input_need && for_player == 0)
                        {
                            players[1].input_place += 1;

                            // Being pushed past the last index means player 1's entry fell off the
                            // table. For example, place 9 plus one gives 10, so no name is asked
                            // for.
                            if (players[1].input_place > 9)
                            {
                                players[1].input_need = false;
                            }
                        }

                        else if (players[0].input_score < players[1].input_score && players[0].input_need && for_player == 1)
                        {
                            // Mirror case: player 1 died second with the higher score and pushed
                            // player 0's row down one place.
                            players[0].input_place += 1;

                            if (players[0].input_place > 9)
                            {
                                players[0].input_need = false;
                            }
                        }

                        // Both competitive players are dead here, so name entry starts. This is
                        // reached only when the dying player's score ranked.
                        GameMode = -5;
                    }

                }

            }
            else //falls nicht beide tot sind, spieler nicht zum Sessions Records hinzufügen
            {
                // A co-op player dying while the partner lives is only marked dead; no score is
                // ranked until the partner dies too.
                players[for_player].player_isAlive = false;
            }
        }

        /// <summary>
        /// Draws the three-letter name entry for one player: the board image, the image for the
        /// target rank, then the letters with a blinking cursor. Two passes over input_name are
        /// needed: the first measures the total width so the second can centre the letters.
        /// </summary>
        public void DrawInputHS(int for_player)
        {
            int width = 0;
            int i;
            int j;

            // Measuring pass. It uses unscaled widths plus a 5 px gap after every letter,
            // including the last. For example, three 40 px glyphs give 135.
            for (i = 0; i < 3; i++)
            {
                // Reads input_name at indices 0 to 2, so it must hold at least three characters.
                // The letter mapping and the fallback index 27 match DrawHighScore.
                switch (players[for_player].input_name[i])
                {
                    case 'A':
                        j = 0;
                        break;

                    case 'B':
                        j = 1;
                        break;

                    case 'C':
                        j = 2;
                        break;

                    case 'D':
                        j = 3;
                        break;

                    case 'E':
                        j = 4;

                        break;

                    case 'F':
                        j = 5;
                        break;

                    case 'G':
                        j = 6;
                        break;

                    case 'H':
                        j = 7;
                        break;

                    case 'I':
                        j = 8;
                        break;

                    case 'J':
                        j = 9;
                        break;

                    case 'K':
                        j = 10;
                        break;

                    case 'L':
                        j = 11;
                        break;

                    case 'M':
                        j = 12;
                        break;

                    case 'N':
                        j = 13;
                        break;

                    case 'O':
                        j = 14;
                        break;

                    case 'P':
                        j = 15;
                        break;

                    case 'Q':
                        j = 16;
                        break;

                    case 'R':
                        j = 17;
                        break;

                    case 'S':
                        j = 18;
                        break;

                    case 'T':
                        j = 19;
                        break;

                    case 'U':
                        j = 20;
                        break;

                    case 'V':
                        j = 21;
                        break;

                    case 'W':
                        j = 22;
                        break;

                    case 'X':
                        j = 23;
                        break;

                    case 'Y':
                        j = 24;
                        break;

                    case 'Z':
                        j = 25;
                        break;

                    default:
                        j = 27;
                        break;
                }

                width = width + chara_tex[j].Width + 5;
            }

            int SX;
            int HSX;
            int POSX;

            if (numberofplayers == 1 || coop)
            {
                // Single or co-op play centres everything on the full screen.
                SX = (screen_x / 2) - (width / 2);
                if (!coop)
                {
                    HSX = (screen_x / 2) - (hsboard[0].Width / 2);
                }
                else
                {
                    HSX = (screen_x / 2) - (hsboard[2].Width / 2);
                }

                // hsplace is indexed by the rank set in CheckDeath, so it needs one image for each
                // of the ten places.
                POSX = (screen_x / 2) - (hsplace[players[for_player].input_place].Width / 2);
            }
            else
            {
                // In two-player competitive play, either player's entry is centred on a quarter of
                // the screen width, the middle of the left half. For example, with screen_x 1280
                // that is x 320.
                SX = (screen_x / 2 / 2) - (width / 2);
                HSX = (screen_x / 2 / 2) - (hsboard[0].Width / 2);
                POSX = (screen_x / 2 / 2) - (hsplace[players[for_player].input_place].Width / 2);
            }

            // Board image 0 is for player 0, 1 for player 1, and 2 for co-op.
            if (for_player == 0 && !coop)
            {
                spriteBatch.Draw(hsboard[0], new Vector2(HSX, 200), Color.White);
            }
            else if (for_player == 1 && !coop)
            {
                spriteBatch.Draw(hsboard[1], new Vector2(HSX, 200), Color.White);
            }
            else
            {
                spriteBatch.Draw(hsboard[2], new Vector2(HSX, 200), Color.White);
            }
            
            // The rank image sits 10 px below the board and is always measured with
            // hsboard[0].Height, whichever board was drawn.
            spriteBatch.Draw(hsplace[players[for_player].input_place], new Vector2(POSX, 200 + hsboard[0].Height + 10), Color.White);

            

            // Drawing pass at y 400, starting from the centred SX computed above.
            for (i = 0; i < 3; i++)
            {
                j = 0;

                switch (players[for_player].input_name[i])
                {
                    case 'A':
                        j = 0;
                        break;

                    case 'B':
                        j = 1;
                        break;

                    case 'C':
                        j = 2;
                        break;

                    case 'D':
                        j = 3;
                        break;

                    case 'E':
                        j = 4;
                        break;

                    case 'F':
                        j = 5;
                        break;

                    case 'G':
                        j = 6;
                        break;

                    case 'H':
                        j = 7;
                        break;

                    case 'I':
                        j = 8;
                        break;

                    case 'J':
                        j = 9;
                        break;

                    case 'K':
                        j = 10;
                        break;

                    case 'L':
                        j = 11;
                        break;

                    case 'M':
                        j = 12;
                        break;

                    case 'N':
                        j = 13;
                        break;

                    case 'O':
                        j = 14;
                        break;

                    case 'P':
                        j = 15;
                        break;

                    case 'Q':
                        j = 16;
                        break;

                    case 'R':
                        j = 17;
                        break;

                    case 'S':
                        j = 18;
                        break;

                    case 'T':
                        j = 19;
                        break;

                    case 'U':
                        j = 20;
                        break;

                    case 'V':
                        j = 21;
                        break;

                    case 'W':
                        j = 22;
                        break;

                    case 'X':
                        j = 23;
                        break;

                    case 'Y':
                        j = 24;
                        break;

                    case 'Z':
                        j = 25;
                        break;

                    default:
                        j = 27;
                        break;
                }

                // The letter under the cursor is drawn only while input_blink is 0, so it flashes;
                // all other letters are always drawn.
                if (players[for_player].input_blink == 0 && (i == players[for_player].input_pos))
                {
                    spriteBatch.Draw(chara_tex[j], new Vector2(SX, 400), Color.White);
                }
                else if (i != players[for_player].input_pos)
                {
                    spriteBatch.Draw(chara_tex[j], new Vector2(SX, 400), Color.White);
                }
                // The advance happens even when the cursor letter is hidden, so the other letters
                // never shift while it blinks.
                SX = SX + chara_tex[j].Width + 5;
            }
        }

        /// <summary>
        /// Draws the bottom bar and, outside trial limits, the last game's scores above it. In
        /// trial mode the scores and a purchase prompt take turns, driven by purchasecount, and the
        /// hint line is drawn at the end of every call.
        /// </summary>
        public void DrawOldScore()
        {
            string s;

            Color[] balken;

            // The two 1x1 textures are created only once. Each call refills them with a single
            // colour and stretches them into bars.
            if (balkensetup == null)
            {
                balkensetup = new Texture2D(device, 1, 1);
                balkenhintergrund = new Texture2D(device, 1, 1);
            }

            balken = new Color[1];
            // Black at alpha 0.2 gives a translucent shade over everything from y 570 down.
            balken[0] = new Color(new Vector4(0f, 0f, 0f, 0.2f));
            balkensetup.SetData(balken);

            spriteBatch.Draw(balkensetup, new Rectangle(0, 570, screen_x, screen_y), new Rectangle(0, 0, 1, 1), Color.White, 0f,
                new Vector2(0, 0), SpriteEffects.None, 0.002f);

            // Opaque black for the 33 px strip from y 540. DrawHint writes its text on this strip
            // at y 542.
            balken = new Color[1];
            balken[0] = new Color(new Vector4(0f, 0f, 0f, 1f));
            balkenhintergrund.SetData(balken);

            spriteBatch.Draw(balkenhintergrund, new Rectangle(0, 540, screen_x, 33), new Rectangle(0, 0, 1, 1), Color.White, 0f,
                new Vector2(0, 0), SpriteEffects.None, 0.002f);


            //Trial Version

            purchasecount = purchasecount + 1;

            // purchasecount rises by one on every call. In trial mode the scores show while it is
            // below 120, the purchase image shows past 120 when GameMode is 1, and passing 240
            // resets it to 0. Outside trial mode the scores always show.
            if ((Guide.IsTrialMode && purchasecount < 120) || (!Guide.IsTrialMode))
            {

                // lastgame -1 skips the score block. Value 0 draws one centred label, values 1 and
                // 2 put player 0's label at x 150, and value 2 also draws the combined total.
                if (lastgame != -1)
                {
                    if (lastgame == 0)
                    {
                        spriteBatch.Draw(ls_tex[0], new Vector2(screen_x / 2 - (ls_tex[0].Width / 2), 650 - ls_tex[0].Height - 30), Color.White);
                    }

                    if (lastgame == 2 || lastgame == 1)
                    {
                        // In lastgame 1 during name entry for player 1 (GameMode -5,
                        // ScoreBoardForPlayer 1), this left slot is left free for player 1's
                        // label, drawn further down.
                        if (ScoreBoardForPlayer == 0 || GameMode != -5 || lastgame == 2)
                        {
                            spriteBatch.Draw(ls_tex[0], new Vector2(150, 650 - ls_tex[0].Height - 30), Color.White);
                        }
                    }

                    s = Convert.ToString(players[0].score); //wert

                    int pos_x = 0;

                    // First pass sums the digit widths so the number can be centred. For example,
                    // "1200" with 30 px digits measures 120, so for lastgame 0 it starts at
                    // screen_x/2 - 60.
                    for (int j = s.Length - 1; j >= 0; j--)
                    {
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                    // Centres the digits under the label at x 150: 150 + label width/2 - total/2.
                    if (lastgame == 1 || lastgame == 2) { pos_x = 150 + (ls_tex[0].Width / 2 - pos_x / 2); }
                    else if (lastgame == 0) { pos_x = screen_x / 2 - pos_x / 2; }

                    for (int j = 0; j < s.Length; j++)
                    {

                        // Digits are stretched to the label's height at y 620. The x position
                        // advances even when a digit is not drawn, but nothing else uses it
                        // afterwards.
                        if (ScoreBoardForPlayer == 0 || GameMode != -5)
                        {
                            spriteBatch.Draw(char_tex[System.Convert.ToInt32(s.Substring(j, 1))],
                                new Rectangle(pos_x, 620, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width, ls_tex[0].Height),
                                new Rectangle(0, 0, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width,
                                    char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Height),
                                    Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 0.2f);
                        }
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                }
                
                //2nd Player exxtra

                if (lastgame == 1 && GameMode == -5 && ScoreBoardForPlayer == 1)
                {
                    // Shows player 1's label and score in the left slot while player 1 enters a
                    // name in two-player competitive play.
                    spriteBatch.Draw(ls_tex[1], new Vector2(150, 650 - ls_tex[0].Height - 30), Color.White);

                    s = Convert.ToString(players[1].score); //wert

                    int pos_x = 0;

                    for (int j = s.Length - 1; j >= 0; j--)
                    {
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                    // Same centring under the x 150 label as player 0's score.
                    pos_x = 150 + (ls_tex[0].Width / 2 - pos_x / 2);

                    for (int j = 0; j < s.Length; j++)
                    {
                        spriteBatch.Draw(char_tex[System.Convert.ToInt32(s.Substring(j, 1))],
                            new Rectangle(pos_x, 620, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width, ls_tex[0].Height),
                            new Rectangle(0, 0, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width,
                                char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Height),
                                Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 0.2f);
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                }

                // Player 1's score goes on the right whenever that left slot is not being used for
                // it: always when lastgame is 2, and when lastgame is 1 outside name entry.
                if (lastgame == 2 || (lastgame == 1 && GameMode != -5))
                {
                    spriteBatch.Draw(ls_tex[1], new Vector2((1130) - ls_tex[1].Width, 650 - ls_tex[0].Height - 30), Color.White);

                    s = Convert.ToString(players[1].score); //wert

                    int pos_x = 0;

                    for (int j = s.Length - 1; j >= 0; j--)
                    {
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                    // The right label ends at x 1130; the digits are centred under it by starting
                    // at its left edge plus half its width minus half the digit total.
                    pos_x = (1130) - ls_tex[1].Width + ls_tex[1].Width / 2 - pos_x / 2;


                    for (int j = 0; j < s.Length; j++)
                    {
                        spriteBatch.Draw(char_tex[System.Convert.ToInt32(s.Substring(j, 1))],
                            new Rectangle(pos_x, 620, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width, ls_tex[0].Height),
                            new Rectangle(0, 0, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width,
                                char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Height),
                                Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 0.2f);
                        pos_x = pos_x +
                            char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }
                }

                //coop score
                if (lastgame == 2)
                {
                    spriteBatch.Draw(ls_tex[2], new Vector2(screen_x / 2 - (ls_tex[2].Width / 2),
                        650 - ls_tex[0].Height - 30), Color.White);

                    // The co-op total is recomputed from both players' scores at draw time rather
                    // than read from the table.
                    s = Convert.ToString(players[0].score + players[1].score);

                    int pos_x = 0;

                    for (int j = s.Length - 1; j >= 0; j--)
                    {
                        pos_x = pos_x + char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }

                    pos_x = screen_x / 2 - pos_x / 2;

                    for (int j = 0; j < s.Length; j++)
                    {
                        spriteBatch.Draw(char_tex[System.Convert.ToInt32(s.Substring(j, 1))],
                            new Rectangle(pos_x, 620, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width, ls_tex[0].Height),
                            new Rectangle(0, 0, char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width,
                                char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Height),
                                Color.White, 0f, new Vector2(0, 0), SpriteEffects.None, 0.2f);
                        pos_x = pos_x +
                            char_tex[System.Convert.ToInt32(s.Substring(j, 1))].Width;
                    }


                }

                // The second start prompt appears only when no last game is recorded and player
                // 1's controller is not connected.
                if (!players[1].Connected && lastgame == -1)
                {
                    spriteBatch.Draw(pressstart2, new Vector2(screen_x / 2 - (pressstart2.Width / 2), 620), Color.White);
                }
            }
            else if (Guide.IsTrialMode && purchasecount > 120 && GameMode == 1)
            {
                spriteBatch.Draw(purchasetex, new Vector2(screen_x / 2 - (purchasetex.Width / 2), 620), Color.White);
                // Passing 240 restarts the trial cycle, so the scores show again for the next 120
                // calls.
                if (purchasecount > 240)
                {
                    purchasecount = 0;
                }

            }

            // Runs whatever the trial branch chose.
            DrawHint();
        }

        /// <summary>
        /// Draws the instructions at x screen_x - Textx, y 542, on the strip drawn by DrawOldScore.
        /// A larger Textx moves the text further left. Only the visible part of the string appears
        /// on screen.
        /// </summary>
        public void DrawHint()
        {
            string s = "HOW TO PLAY THE GAME: You are a little worm heading out to explore. You have to eat shamrocks, hamburgers and fruits to grow and stay alive or you will die on starvation. Don't eat mushrooms, they are toxic and the worm will decrease in length. Be careful: Don't touch the skulls, they will kill you immediately! If you drink enough Cola, you can burp them away by pressing [RB]. You can slow down the worm by pressing [RT] for a certain time. You can pick up various colorful applications to get a high score, look out for the effects... ;-)";

            // Hidden during two-player competitive name entry (GameMode -5), where DrawOldScore
            // can use the bar area for player labels; shown in every other case.
            if (GameMode != -5 || numberofplayers == 1 || coop)
            {
                spriteBatch.DrawString(font, s, 
                    new Vector2(screen_x - Textx, 542), Color.White);
            }
        }

        /// <summary>
        /// Draws only when GameMode is 2. Two-player competitive play gets the short label on a 440
        /// px bar in the left half; every other case gets the full message on an 880 px bar. Both
        /// bars stretch the 1x1 source pixel of balken_tex[0].
        /// </summary>
        public void DrawTrialOver()
        {
            string s = "Sorry, this is the end of the Trial Version...";

            if (numberofplayers == 2 && !coop && GameMode == 2)
            {
                s = "Trial Version";

                spriteBatch.Draw(balken_tex[0], new Rectangle(100, 351, 440, 40), new Rectangle(0, 0, 1, 1), Color.White, 0f,
                    new Vector2(0, 0), SpriteEffects.None, 0.0001f);

                spriteBatch.DrawString(font2, s, new Vector2(220, 350), Color.Black);
            }
            else if (GameMode == 2)
            {
                spriteBatch.Draw(balken_tex[0], new Rectangle(200, 351, 880, 40), new Rectangle(0, 0, 1, 1), Color.White, 0f,
                    new Vector2(0, 0), SpriteEffects.None, 0.0001f);

                spriteBatch.DrawString(font2, s, new Vector2(320, 350), Color.Black);
            }

        }

        public void DrawInit()
        {
            // The origin is the texture's centre, so the image stays centred while initscale grows
            // or shrinks it. initfade is applied to all four colour channels at once, so colour
            // and alpha fade together.
            spriteBatch.Draw(init, new Vector2(screen_x / 2, screen_y / 2),
                new Rectangle(0, 0, init.Width, init.Height), new Color(new Vector4(initfade, initfade, initfade, initfade)), 0f,
                new Vector2(init.Width / 2, init.Height / 2), initscale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Centres pressstart1 on the screen both horizontally and vertically.
        /// </summary>
        public void DrawPressStart1()
        {
            spriteBatch.Draw(pressstart1, new Vector2(screen_x / 2 - pressstart1.Width / 2,
                (screen_y / 2) - pressstart1.Height / 2), Color.White);
        }
    }
}
