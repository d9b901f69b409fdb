/*
 * Draws the game's heads-up display and main menu through spriteBatch: a per-player score panel, a
 * rescue banner, a hungry notice, a floating plus-score, the six-entry menu and a versus divider.
 * Every method only issues spriteBatch.Draw calls, so it must run between the caller's
 * spriteBatch.Begin and End, and the layer depths passed here only take effect under the sort mode
 * that call chose. DrawBelch differs from the rest because it also changes game state: it zeroes
 * goodie cells of terrain[for_player] that lie along the belch beam. Two-player layouts move
 * panels right in coop mode and use quarter-width centres in split versus mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SpaceWorm2
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {

        #region Draw Scoreboard

        /// <summary>
        /// for_player indexes players directly, so it is 0 or 1 here. The panel has three parts: a
        /// right-aligned score, an optional multiplier gauge, and two energy bars with power-up
        /// timers stacked above the bottom.
        /// </summary>
        public void DrawScoreBoard(int for_player)
        {

            int offset_x = 0;

            if (for_player == 1 && coop)
            {
                // The panel's left edge is 75 + offset_x, so its right edge lands at screen_x -
                // 55. This puts player 1's coop panel on the right side of the screen.
                offset_x = screen_x - scoreBoard.Width - 105 - 15 - 10;
            }

            spriteBatch.Draw(scoreBoard, new Vector2(75 + offset_x, 40), new Rectangle(0, 0, scoreBoard.Width, scoreBoard.Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.2f);

            // Each character of the score is parsed back into a char_tex index. The score must
            // therefore be non-negative, and char_tex needs an entry for each digit 0–9.
            string s1 = Convert.ToString(players[for_player].score);
            int pos_s = 440;

            // Digits are drawn from last to first, each ending where the previous one began, so
            // the number is right-aligned at x = 505 + offset_x. Example: for score 305 the 5 is
            // drawn just left of 505, then the 0, then the 3.
            for (int i = s1.Length - 1; i >= 0; i--)
            {

                spriteBatch.Draw(char_tex[Convert.ToInt32(s1.Substring(i, 1))], new Rectangle(65 + pos_s - char_tex[Convert.ToInt32(s1.Substring(i, 1))].Width + offset_x, 53, char_tex[Convert.ToInt32(s1.Substring(i, 1))].Width, char_tex[Convert.ToInt32(s1.Substring(i, 1))].Height), new Rectangle(0, 0, char_tex[Convert.ToInt32(s1.Substring(i, 1))].Width, char_tex[Convert.ToInt32(s1.Substring(i, 1))].Height), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.2f);
                pos_s -= char_tex[Convert.ToInt32(s1.Substring(i, 1))].Width;

            }

            // multi selects gauge texture multi - 1, so 0 means no gauge. multicount is treated as
            // a percentage that splits the texture height.
            if (players[for_player].multi != 0)
            {

                // The top multicount% of multi_tex is drawn at half height, and the remainder
                // comes from multifull_tex below it. Both draws use multi_tex dimensions, so the
                // two textures must be the same size. Example: height 200 and multicount 30 give
                // 60 source rows drawn into 30 px at y = 80, then 140 rows drawn into 70 px at y =
                // 110.
                spriteBatch.Draw(multi_tex[players[for_player].multi - 1], new Rectangle(485 + offset_x, 80, multi_tex[players[for_player].multi - 1].Width, multi_tex[players[for_player].multi - 1].Height * (int)players[for_player].multicount / 100 / 2), new Rectangle(0, 0, multi_tex[players[for_player].multi - 1].Width, multi_tex[players[for_player].multi - 1].Height * (int)players[for_player].multicount / 100), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.1f);
                spriteBatch.Draw(multifull_tex[players[for_player].multi - 1], new Rectangle(485 + offset_x, 80 + multi_tex[players[for_player].multi - 1].Height / 2 * (int)players[for_player].multicount / 100, multi_tex[players[for_player].multi - 1].Width, (multi_tex[players[for_player].multi - 1].Height - multi_tex[players[for_player].multi - 1].Height * (int)players[for_player].multicount / 100) / 2), new Rectangle(0, multi_tex[players[for_player].multi - 1].Height * (int)players[for_player].multicount / 100, multi_tex[players[for_player].multi - 1].Width, multi_tex[players[for_player].multi - 1].Height - multi_tex[players[for_player].multi - 1].Height * (int)players[for_player].multicount / 100), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.1f);

            }

            //energy bar
            spriteBatch.Draw(balken_tex[0], new Rectangle(190 + offset_x, 108, 300 + 16, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.22f);
            // Bar backgrounds stretch a 300×4 source strip to 316×12. The second bar sits 33 px
            // below the first.
            spriteBatch.Draw(balken_tex[0], new Rectangle(190 + offset_x, 108 + 33, 300 + 16, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.22f);

            Color balkencolor;

            // At 90 or more the bar is tinted with balkenalpha on all four channels, which scales
            // its colour and opacity together. Below 90 it draws untinted.
            if (players[for_player].brake >= 90)
            {
                balkencolor = new Color(new Vector4(balkenalpha, balkenalpha, balkenalpha, balkenalpha));
            }
            else
            {
                balkencolor = Color.White;
            }

            // The fill width is 3.16 × brake, so 100 fills the full 316 px background and 50 fills
            // 158 px.
            spriteBatch.Draw(balken_tex[1], new Rectangle(190 + offset_x, 108, (int)(3.16 * players[for_player].brake), 12), new Rectangle(0, 0, 300, 4), balkencolor, 0, new Vector2(0, 0), SpriteEffects.None, 0.21f);

            if (players[for_player].belch >= 90)
            {
                balkencolor = new Color(new Vector4(balkenalpha, balkenalpha, balkenalpha, balkenalpha));
            }
            else
            {
                balkencolor = Color.White;
            }
            spriteBatch.Draw(balken_tex[2], new Rectangle(190 + offset_x, 108 + 33, (int)(3.16 * players[for_player].belch), 12), new Rectangle(0, 0, 300, 4), balkencolor, 0, new Vector2(0, 0), SpriteEffects.None, 0.21f);

            // pos_h is the distance already used above the bottom line at y = 700. Each active
            // power-up draws its icon above that space and then grows pos_h by its icon height
            // plus 10. The stack order from the bottom is turbo, mirror, slow, invisible.
            int pos_h = 40;
            // From here on, power-up icons sit 13 px further right than the panel.
            offset_x += 13;

            if (players[for_player].speedmode > 0)
            {

                // Example: with a 60 px icon, turbo is drawn at y = 700 - 60 - 40 = 600, and pos_h
                // becomes 110 for the next icon.
                spriteBatch.Draw(turbo, new Vector2(75 + offset_x, 700 - turbo.Height - pos_h), new Rectangle(0, 0, turbo.Width, turbo.Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.05f);
                spriteBatch.Draw(balken_tex[0], new Rectangle(288 + offset_x, 700 - turbo.Height + 2 - pos_h, 288, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.055f);
                // The turbo bar is 288 px wide and filled at 2.88 × speedmode, so a value of 100
                // fills it.
                spriteBatch.Draw(balken_tex[1], new Rectangle(288 + offset_x, 700 - turbo.Height + 2 - pos_h, (int)(2.88f * players[for_player].speedmode), 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.054f);

                pos_h = pos_h + turbo.Height + 10;

            }

            if (players[for_player].mirrormode > 0)
            {

                spriteBatch.Draw(mirror, new Vector2(75 + offset_x, 700 - mirror.Height - pos_h), new Rectangle(0, 0, mirror.Width, mirror.Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.05f);
                // The mirror, slow and invisible bars are 278 px wide with a 2.78 factor, so a
                // value of 100 also fills them.
                spriteBatch.Draw(balken_tex[0], new Rectangle(288 + offset_x, 700 - mirror.Height + 2 - pos_h, 278, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.055f);
                spriteBatch.Draw(balken_tex[1], new Rectangle(288 + offset_x, 700 - mirror.Height + 2 - pos_h, (int)(2.78f * players[for_player].mirrormode), 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.054f);

                pos_h = pos_h + mirror.Height + 10;

            }

            if (players[for_player].slowmode > 0)
            {

                spriteBatch.Draw(brake, new Vector2(75 + offset_x, 700 - brake.Height - pos_h), new Rectangle(0, 0, brake.Width, brake.Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.05f);
                spriteBatch.Draw(balken_tex[0], new Rectangle(286 + offset_x, 700 - brake.Height + 2 - pos_h, 278, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.055f);
                spriteBatch.Draw(balken_tex[1], new Rectangle(286 + offset_x, 700 - brake.Height + 2 - pos_h, (int)(2.78f * players[for_player].slowmode), 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.054f);

                pos_h = pos_h + brake.Height + 10;

            }

            if (players[for_player].invisible > 0)
            {

                spriteBatch.Draw(invisible, new Vector2(75 + offset_x, 700 - invisible.Height - pos_h), new Rectangle(0, 0, invisible.Width, invisible.Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.05f);
                spriteBatch.Draw(balken_tex[0], new Rectangle(286 + offset_x, 700 - invisible.Height + 2 - pos_h, 278, 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.055f);
                spriteBatch.Draw(balken_tex[1], new Rectangle(286 + offset_x, 700 - invisible.Height + 2 - pos_h, (int)(2.78f * players[for_player].invisible), 12), new Rectangle(0, 0, 300, 4), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.054f);

                pos_h = pos_h + brake.Height + 10;

            }

        }

        #endregion

        #region Draw rescue

        /// <summary>
        /// Unlike DrawScoreBoard, for_player is 1 or 2 here. Each selects its own banner texture,
        /// and any other value draws nothing.
        /// </summary>
        public void DrawRescue(int for_player)
        {

            int offset_x = 0;

            if (for_player == 2 && coop)
            {
                // The offset matches the one in DrawScoreBoard, but here it moves player 2 rather
                // than player 1.
                offset_x = screen_x - scoreBoard.Width - 105 - 15 - 10;
            }

            if (for_player == 1)
            {
                spriteBatch.Draw(rescueTex[0], new Vector2(75 + offset_x, 40), new Rectangle(0, 0, rescueTex[0].Width, rescueTex[0].Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.006f);

                // The star is centred 315 px into the banner. It is drawn at double scale and
                // rotated by coinangel around its own centre.
                spriteBatch.Draw(star, new Vector2(75 + offset_x + 315, 80), new Rectangle(0, 0, star.Width, star.Height), Color.White, coinangel, new Vector2(star.Width / 2, star.Height / 2), 2, SpriteEffects.None, 0.005f);


            }

            if (for_player == 2)
            {

                spriteBatch.Draw(rescueTex[1], new Vector2(75 + offset_x, 40), new Rectangle(0, 0, rescueTex[1].Width, rescueTex[1].Height), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.006f);

                spriteBatch.Draw(star, new Vector2(75 + offset_x + 315, 80), new Rectangle(0, 0, star.Width, star.Height), Color.White, coinangel, new Vector2(star.Width / 2, star.Height / 2), 2, SpriteEffects.None, 0.005f);

            }
        }
        #endregion

        #region Draw belch

        /// <summary>
        /// Draws the belch sprite and clears qualifying goodies under it on the same player's
        /// terrain grid.
        /// </summary>
        public void DrawBelch(int for_player)
        {

            // The sprite is 100 + belchfaktor wide and 50 tall, centred on (X, Y) and rotated by
            // belch_angel.
            spriteBatch.Draw(belch, new Rectangle((int)(screen_x / 2 + players[for_player].belchpos.X + players[for_player].player_position.X), (int)(players[for_player].belchpos.Y), (int)(100 + players[for_player].belchfaktor), 50), new Rectangle(0, 0, belch.Width, belch.Height), Color.White, players[for_player].belch_angel, new Vector2(belch.Width / 2, belch.Height / 2), SpriteEffects.None, 0.23f);

            int X = (int)(screen_x / 2 + players[for_player].belchpos.X + players[for_player].player_position.X);
            int Y = (int)(players[for_player].belchpos.Y);

            // Rotating belch_direktion by 90° gives the axis along the sprite's length. The loop
            // walks that axis.
            Matrix myMatrix = Matrix.CreateRotationZ(MathHelper.ToRadians(90));

            Vector2 beam_direction = Vector2.Transform(players[for_player].belch_direktion, myMatrix);

            int mX;
            int mY;

            // Sample points run from -(belchfaktor + 50) to belchfaktor + 50 pixels, one step per
            // pixel.
            for (int i = (int)(players[for_player].belchfaktor * (-1)) - 50; i <= (int)(players[for_player].belchfaktor) + 50; i++)
            {
                // X already contains player_position.X, so subtracting it leaves only screen_x / 2
                // + belchpos.X plus the beam offset, divided into 40 px cells. Example: with that
                // sum at 600 and i = 0, mX = 15.
                mX = (int)((X + i * beam_direction.X - players[for_player].player_position.X) / 40);
                // Example: Y = 100 at i = 0 gives (100 + 200) / 40 + 1 = 8. The (int) cast
                // truncates toward zero, so values between -40 and 0 map to cell 0.
                mY = (int)((Y + i * beam_direction.Y + 200) / 40) + 1;


                // Only columns 2–29 and rows 1–22 are touched. Row mY + 1 can reach 23, so the
                // goodie grid needs at least 30 columns and 24 rows.
                if (mX > 1 && mX < 30)
                {

                    if (mY > 0 && mY < 23)
                    {

                        // Only goodie values above 100 are cleared; lower values survive the beam.
                        // Each hit also clears the cell directly below.
                        if (terrain[for_player].goodie[mX, mY] > 100) { terrain[for_player].goodie[mX, mY] = 0; }
                        if (terrain[for_player].goodie[mX, mY + 1] > 100) { terrain[for_player].goodie[mX, mY + 1] = 0; }

                    }
                }
            }
        }
        #endregion

        #region show hungry

        /// <summary>
        /// The notice is drawn with its origin at its centre, faded by hungry_alpha and scaled by
        /// hungry_scale.
        /// </summary>
        public void ShowHungry()
        {

            // In split versus mode it is centred on the left half at screen_x / 4. Otherwise it is
            // centred on the full screen.
            if (numberofplayers == 2 && coop == false)
            {
                spriteBatch.Draw(hungry, new Vector2(screen_x / 4, screen_y / 2 - hungry.Height), new Rectangle(0, 0, hungry.Width, hungry.Height), new Color(new Vector4(hungry_alpha, hungry_alpha, hungry_alpha, hungry_alpha)), 0, new Vector2(hungry.Width / 2, hungry.Height / 2), hungry_scale, SpriteEffects.None, 0.01f);
            }
            else
            {
                spriteBatch.Draw(hungry, new Vector2(screen_x / 2, screen_y / 2 - hungry.Height), new Rectangle(0, 0, hungry.Width, hungry.Height), new Color(new Vector4(hungry_alpha, hungry_alpha, hungry_alpha, hungry_alpha)), 0, new Vector2(hungry.Width / 2, hungry.Height / 2), hungry_scale, SpriteEffects.None, 0.01f);
            }
        }
        #endregion

        #region show +100

        /// <summary>
        /// Draws a "+" followed by the digits of scorestring, fading and growing with score_alpha.
        /// </summary>
        public void ShowPlusScore(int for_player)
        {
            string s1 = players[for_player].scorestring;

            int score_x = screen_x / 2;
            int score_y;

            // In coop mode the text follows whichever player has the larger sprite y. When both
            // are equal, score_y starts at 0.
            if (coop == false) { score_y = (int)(screen_y - players[for_player].player_spriteposition_y - 200); }
            else
            {
                if (players[0].player_spriteposition_y > players[1].player_spriteposition_y) { score_y = (int)(screen_y - players[0].player_spriteposition_y - 200); }
                else
                {
                    if (players[1].player_spriteposition_y > players[0].player_spriteposition_y) { score_y = (int)(screen_y - players[1].player_spriteposition_y - 200); }
                    else { score_y = 0; }
                }
            }

            // Example: with screen_y = 720 and 40 px digits, score_y = 500 is pulled back to 360,
            // while score_y = 300 moves up to 240. The equal-height coop case becomes -60.
            if (screen_y / 2 + char_tex[0].Height + 20 < score_y) { score_y = screen_y / 2; }
            else
            {
                score_y = score_y - 20 - char_tex[0].Height;
            }

            if (numberofplayers == 2 && !coop) { score_x = screen_x / 4; }

            int buffer = 0;

            // buffer is half the combined width of the digits and the plus sign. It shifts the
            // string so that it spans both sides of score_x.
            for (int i = s1.Length - 1; i >= 0; i--) { buffer += char_tex[Convert.ToInt32(players[for_player].scorestring.Substring(i, 1))].Width; }

            buffer = buffer + char_plus.Width;
            buffer = buffer / 2;

            for (int i = s1.Length - 1; i >= 0; i--)
            {
                // The scale is 2 + 2 × score_alpha, giving 2 at alpha 0 and 4 at alpha 1. The
                // origin is the top-left corner, so each glyph grows to the right and downward.
                spriteBatch.Draw(char_tex[Convert.ToInt32(players[for_player].scorestring.Substring(i, 1))], new Vector2(score_x + buffer, score_y), new Rectangle(0, 0, char_tex[Convert.ToInt32(players[for_player].scorestring.Substring(i, 1))].Width, char_tex[Convert.ToInt32(players[for_player].scorestring.Substring(i, 1))].Height), new Color(new Vector4(players[for_player].score_alpha, players[for_player].score_alpha, players[for_player].score_alpha, players[for_player].score_alpha)), 0, new Vector2(0, 0), (2 - players[for_player].score_alpha * 2 * (-1)), SpriteEffects.None, 0.01f);
                // Each step moves left by twice the width of the digit just drawn.
                score_x -= char_tex[Convert.ToInt32(s1.Substring(i, 1))].Width * 2;
             }

            // The plus sign is placed only its own unscaled width to the left of the last digit.
            score_x -= char_plus.Width;

            spriteBatch.Draw(char_plus, new Vector2(score_x + buffer, score_y), new Rectangle(0, 0, char_plus.Width, char_plus.Height), new Color(new Vector4(players[for_player].score_alpha, players[for_player].score_alpha, players[for_player].score_alpha, players[for_player].score_alpha)), 0, new Vector2(0, 0), (2 - players[for_player].score_alpha * 2 * (-1)), SpriteEffects.None, 0.01f);
        }
        #endregion

        #region Draw Menue

        /// <summary>
        /// Texture row 0 holds each entry's normal image, row 1 its selected image and row 2 its
        /// disabled image. All rows are read with row 0's size and origin, so they must share
        /// dimensions.
        /// </summary>
        public void DrawMenue()
        {

            int menuey = 110;

            for (int i = 0; i < 6; i++)
            {



                // Entries 1 and 2 are greyed out while the second player is not connected. Entry 3
                // is greyed out without a device. These checks come before the selection test, so
                // a selected disabled entry still draws greyed out.
                if ((i == 1 || i == 2) && players[1].Connected == false)
                {
                    spriteBatch.Draw(MenueTex[2, i], new Vector2(screen_x / 2, menuey), new Rectangle(0, 0, MenueTex[0, i].Width, MenueTex[0, i].Height), Color.White, 0, new Vector2(MenueTex[0, i].Width / 2, MenueTex[0, i].Height / 2), MenueScale[i], SpriteEffects.None, 0.001f);
                }
                else
                    if (i == 3 && !gotDevice)
                    {
                        spriteBatch.Draw(MenueTex[2, i], new Vector2(screen_x / 2, menuey), new Rectangle(0, 0, MenueTex[0, i].Width, MenueTex[0, i].Height), Color.White, 0, new Vector2(MenueTex[0, i].Width / 2, MenueTex[0, i].Height / 2), MenueScale[i], SpriteEffects.None, 0.001f);
                    }
                    else
                        if (MenueSelected != i)
                        {

                            spriteBatch.Draw(MenueTex[0, i], new Vector2(screen_x / 2, menuey), new Rectangle(0, 0, MenueTex[0, i].Width, MenueTex[0, i].Height), Color.White, 0, new Vector2(MenueTex[0, i].Width / 2, MenueTex[0, i].Height / 2), MenueScale[i], SpriteEffects.None, 0.001f);

                        }
                        else
                        {
                            // The selected entry uses layer depth 0 instead of 0.001.
                            spriteBatch.Draw(MenueTex[1, i], new Vector2(screen_x / 2, menuey), new Rectangle(0, 0, MenueTex[0, i].Width, MenueTex[0, i].Height), Color.White, 0, new Vector2(MenueTex[0, i].Width / 2, MenueTex[0, i].Height / 2), MenueScale[i], SpriteEffects.None, 0);
                        }

                // Spacing uses the unscaled texture height, so MenueScale does not widen the gaps
                // between entries.
                menuey += MenueTex[0, i].Height + 5;
                // Adds an extra 10 px before the sixth entry to separate it from the rest.
                if (i == 4) { menuey += 10; }
            }
        }
        #endregion

        #region draw versus

        /// <summary>
        /// Stretches balken_tex[1] over a screen region. Only player values 0 and 1 draw anything.
        /// </summary>
        public void DrawVersusLine(int for_player)
        {
            if (for_player == 0)
            {
                // For player 0 the texture covers x from screen_x / 2 - 5 up to screen_x - 5 over
                // the full height.
                spriteBatch.Draw(balken_tex[1], new Rectangle(screen_x / 2 - 5, 0, screen_x / 2, screen_y), new Rectangle(0, 0, balken_tex[1].Width, balken_tex[1].Height), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);
            }
            else
            {

                if (for_player == 1)
                {
                    // For player 1 it draws a 5 px strip down the left edge.
                    spriteBatch.Draw(balken_tex[1], new Rectangle(0, 0, 5, screen_y), new Rectangle(0, 0, balken_tex[1].Width, balken_tex[1].Height), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0);
                }
            }
        }
        #endregion

    }

}
