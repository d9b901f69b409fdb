/*
 * Renders one player's view of the tile terrain through the shared spriteBatch. It walks a fixed
 * window of 40-pixel cells, rows 5 to 23 and columns 1 to 31 of terrain[for_player]. Each cell
 * with a nonzero feld gets its base texture or edge piece. While players[for_player].floadto is
 * set, a tinted copy from a second texture set is layered on top, followed by any goodie, poison
 * or death item. Screen positions come from the same player's position, so the grid scrolls with
 * that player. The method only queues sprites, so it has to run between a spriteBatch Begin and
 * End. The layer depths it passes (0.7 down to 0.25) only decide stacking if that Begin uses a
 * depth-sorting SpriteSortMode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SpaceWorm2
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// for_player indexes players, terrain and textur_z in parallel, so all three must hold an
        /// entry for that player. Every texture lookup below uses a cell value minus one as an
        /// index into TerrainTexturInfo, so feld and floadto values must stay within that list's
        /// length.
        /// </summary>
        void DrawTerrain(int for_player)
        {
          

            // Only the remainder of Y within one 40-pixel cell is used. It shifts every row
            // vertically by 0 to 39 pixels, or down to -39 for a negative Y, because C# % keeps
            // the sign of the dividend. This gives smooth sub-cell scrolling while the rows
            // themselves stay fixed.
            int up = (int)players[for_player].player_position.Y % 40;
            // Unlike Y, the full X position is used as the horizontal offset, plus 40. The column
            // loop starts at spalte 1, whose (spalte - 1) * 40 term is 0, so column 1 lands at X +
            // 40.
            int left = (int)players[for_player].player_position.X;
            left += 40;

            int kind = 4 - (textur_z[for_player] % 4);
              
            // Rows 5 to 23 are drawn (19 rows). The "- 200" in every destination Y turns row 5
            // into (5 - 1) * 40 - 200 = -40, i.e. 40 pixels above the screen top plus up. Row 23
            // lands at 880 - 200 = 680 plus up.
            for (int zeile = 5; zeile <= 23; zeile++)
            {
                kind++;
                // Columns 1 to 31 give 31 cells of 40 pixels, 1240 pixels wide starting at left.
                // The arrays are indexed directly by spalte and zeile, so feld, feld_typ and
                // goodie need at least 32 columns and 24 rows.
                for (int spalte = 1; spalte <= 31; spalte++)
                {

                    // A feld of 0 marks an empty cell. Nothing is drawn for it, not even a goodie,
                    // because goodie textures are also looked up through feld - 1.
                    if (terrain[for_player].feld[spalte, zeile] != 0)
                    {
                        // Types 1, 10 and 11 get the full base texture. This if is separate from
                        // the chain below, so types 10 and 11 also get their corner piece from
                        // that chain on top of it.
                        if (terrain[for_player].feld_typ[spalte, zeile] == 1 || terrain[for_player].feld_typ[spalte, zeile] == 10 || terrain[for_player].feld_typ[spalte, zeile] == 11)
                        {

                            // The texture comes from the cell's set (feld - 1), with the variant
                            // chosen per row by textur_nr[zeile]. The source window slides 40
                            // pixels per column and wraps every 400 pixels. For example, spalte 12
                            // gives (11 * 40) % 400 = 40, so ten neighbouring cells show one
                            // continuous strip. The full texture height is squeezed into the 40x40
                            // cell.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].TerrainTexture[terrain[for_player].textur_nr[zeile]],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(((spalte - 1) * 40) % 400, 0, 40, TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].TerrainTexture[terrain[for_player].textur_nr[zeile]].Height),  Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.7f);
                        }
                        // Types 2 to 11 choose an edge piece from leftCornerTexture. Even types
                        // draw it as stored and odd types mirror it with FlipHorizontally: 2/3 use
                        // index 0, 4/5 use 1, 6/7 use 0 plus the cap at index 3, 8/9 use 2, and
                        // 10/11 use 4. All are drawn at depth 0.6 rather than the base's 0.7.
                        if (terrain[for_player].feld_typ[spalte, zeile] == 2)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[0],
                            new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 3)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[0], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 4)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[1], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 5)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[1], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 6)
                        {
                            // Types 6 and 7 stack two sprites. This first call is the same corner
                            // as type 2 or 3.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[0],  
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.6f);

                            // The second piece is a 40x16 strip placed 16 pixels above the cell's
                            // top edge, so it sticks out into the row above. Its depth of 0.5
                            // separates it from the surrounding tiles.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[3], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200 - 16, 40, 16), new Rectangle(0, 0, 40, 16), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.5f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 7)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[0],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.6f);
                            // This is the mirrored cap for type 7, matching the flipped corner
                            // drawn just before it.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[3], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200 - 16, 40, 16), new Rectangle(0, 0, 40, 16), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.5f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 8)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[2],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 9)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[2], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 10)
                        {
                            // For types 10 and 11, this piece comes on top of the base texture
                            // already drawn for them at depth 0.7.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[4],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0.6f);
                        }
                        else if (terrain[for_player].feld_typ[spalte, zeile] == 11)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].leftCornerTexture[4],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.6f);
                        }

                       

                        // A nonzero floadto names a second texture set (again offset by one). The
                        // same cell shapes from that set are then drawn over the normal ones at
                        // lower depths (0.3 and 0.25). Leaving floadto at 0 skips this pass
                        // entirely.
                        if (players[for_player].floadto != 0)
                        {
                            if (terrain[for_player].feld_typ[spalte, zeile] == 1 || terrain[for_player].feld_typ[spalte, zeile] == 10 || terrain[for_player].feld_typ[spalte, zeile] == 11)
                            {

                               // The geometry and the per-row variant textur_nr[zeile] are the
                               // same as in the base pass; only the set index comes from floadto.
                               // The Vector4 puts floadto_alpha into all four channels, and
                               // Color(Vector4) reads components in the 0 to 1 range. So one value
                               // scales colour and opacity together, fading the whole overlay in
                               // or out.
                               spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto-1].TerrainTexture[terrain[for_player].textur_nr[zeile]],
                                     new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(((spalte - 1) * 40) % 400, 0, 40, TerrainTexturInfo[players[for_player].floadto - 1].TerrainTexture[terrain[for_player].textur_nr[zeile]].Height),

                                     new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.3f);
                            }
                            // The corner mapping repeats the one above (even unflipped, odd
                            // mirrored, same leftCornerTexture indices), with the floadto set and
                            // the same tint.
                            if (terrain[for_player].feld_typ[spalte, zeile] == 2)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[0],
                                new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                                 new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 3)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[0], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                                  new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)),0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 4)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[1],new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                              new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);
 
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 5)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[1], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                                new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 6)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[0], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                                  new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);

                                // As in the base pass, this is the 16-pixel cap above the cell,
                                // here drawn with the overlay tint.
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[3], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200 - 16, 40, 16), new Rectangle(0, 0, 40, 16),

                                   new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 7)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[0], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                                 new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[3], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200 - 16, 40, 16), new Rectangle(0, 0, 40, 16),

                                 new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 8)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[2], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),

                               new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 9)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[2], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),
                               new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 10)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[4], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),
                                 new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)), 0, new Vector2(0, 0), SpriteEffects.None, 0.25f);
                            }
                            else if (terrain[for_player].feld_typ[spalte, zeile] == 11)
                            {
                                spriteBatch.Draw(TerrainTexturInfo[players[for_player].floadto - 1].leftCornerTexture[4], new Rectangle((spalte - 1) * 40 + left, (zeile - 1) * 40 + up - 200, 40, 40), new Rectangle(0, 0, 40, 40),
                                   new Color(new Vector4(players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha, players[for_player].floadto_alpha)),0, new Vector2(0, 0), SpriteEffects.FlipHorizontally, 0.25f);
                            }
                        }
                        // The goodie code picks what is drawn in the cell. Codes 2 to 6 are
                        // special rotating items. Any other nonzero code up to 100 indexes
                        // goodieTexture, 101 to 200 index poisonTexture, and 201 to 300 index
                        // deathTexture. Codes above 300 draw nothing.
                        if (terrain[for_player].goodie[spalte, zeile] == 2)
                        {
                            // Rotating items put the destination at the cell centre. X is the
                            // cell's left + 20, and zeile * 40 - 20 equals (zeile - 1) * 40 + 20.
                            // The origin (20, 20) is the middle of the 40x40 source, so the sprite
                            // spins about the cell centre. Code 2 turns by cokeangel and the other
                            // spinning codes by coinangel.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                                 new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, cokeangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 3)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                              new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 4)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                         new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 5 && coop == false)
                        {
                            // Outside coop mode, code 5 always shows its goodie texture.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                            new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 5 && coop == true && players[0].player_isAlive && players[1].player_isAlive)
                        {
                            // In coop with both players alive, code 5 shows the normal goodie
                            // texture.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                          new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 5 && coop == true && players[0].player_isAlive == false && players[1].player_isAlive)
                        {
                            // In coop with exactly one player alive, code 5 switches to the star
                            // texture, checked here and in the next branch. With both players
                            // dead, none of the code-5 branches match, and the cell falls through
                            // to the static branch below. There it is drawn unrotated from
                            // goodieTexture[4].
                            spriteBatch.Draw(star,
                            new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 5 && coop == true && players[0].player_isAlive && players[1].player_isAlive == false)
                        {
                            spriteBatch.Draw(star,
                           new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] == 6)
                        {
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                         new Rectangle((spalte - 1) * 40 + left + 20, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, coinangel, new Vector2(20, 20), SpriteEffects.None, 0.29f);
                        }
                        else if (terrain[for_player].goodie[spalte, zeile] != 0 && terrain[for_player].goodie[spalte, zeile] <= 100)
                        {

                            // Static goodies use index goodie - 1 and no rotation. The destination
                            // Y is 20 pixels lower than the cell top, but the origin (0, 20)
                            // shifts the sprite back up by 20. Its top-left therefore lands
                            // exactly on the cell corner, (zeile - 1) * 40 + up - 200.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].goodieTexture[terrain[for_player].goodie[spalte, zeile] - 1],
                            new Rectangle((spalte - 1) * 40 + left, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 20), SpriteEffects.None, 0.29f);

                        }
                        else if (terrain[for_player].goodie[spalte, zeile] != 0 && terrain[for_player].goodie[spalte, zeile] <= 200)
                        {

                            // Poison codes start at 101, so code 101 maps to poisonTexture[0].
                            // Placement is the same as for static goodies.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].poisonTexture[terrain[for_player].goodie[spalte, zeile] - 1 - 100],
                           new Rectangle((spalte - 1) * 40 + left, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 20), SpriteEffects.None, 0.29f);

                        }
                        else if (terrain[for_player].goodie[spalte, zeile] != 0 && terrain[for_player].goodie[spalte, zeile] <= 300)
                        {

                            // Death codes start at 201, so code 201 maps to deathTexture[0]. Like
                            // the other items, the texture list comes from the cell's own set,
                            // feld - 1.
                            spriteBatch.Draw(TerrainTexturInfo[terrain[for_player].feld[spalte, zeile] - 1].deathTexture[terrain[for_player].goodie[spalte, zeile] - 1 - 200],
                            new Rectangle((spalte - 1) * 40 + left, zeile * 40 + up - 200 - 20, 40, 40), new Rectangle(0, 0, 40, 40), Color.White, 0, new Vector2(0, 20), SpriteEffects.None, 0.29f);

                        }

                    }

                }
            }
        }

    }
}
