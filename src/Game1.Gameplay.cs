/*
 * Generates each player's scrolling terrain, draws the worm, moves the camera, draws a debug grid,
 * and applies collisions and pickups. The terrain grid is indexed [column, row], and row 0 is the
 * newest row. CreateTerrain pushes every row down one step and builds a new row 0 whose solid gap
 * wanders a little from the row before it. CheckCollision maps the worm's screen position to a
 * grid cell and stores that cell in checked_x and checked_y, which ShowGridOnScreen then
 * highlights. DrawPlayer also writes player_direction from the current angle. Co-op mode shares
 * terrain and camera position between the two players.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace SpaceWorm2
{
  public partial class Game1 : Microsoft.Xna.Framework.Game
  {
    /// <summary>
    /// Scrolls the terrain of one player down by one row and builds a new top row. The new row's
    /// solid span is based on the solid span of the previous top row, and some of its cells get a
    /// goodie chosen with weights from the player's level data. Edge tile types are then set for
    /// the row that was just pushed down.
    /// </summary>
    void CreateTerrain(int for_player)
    {
      Random generator = new Random();

      //adding a new row(underside) to the top and cut away the bottom row
      for (int y = 23; y >= 1; y--)
      {
        for (int x = 0; x < 31; x++)
        {
          terrain[for_player].feld[x, y] = terrain[for_player].feld[x, (y - 1)];
          terrain[for_player].feld_typ[x, y] = terrain[for_player].feld_typ[x, (y - 1)];
          terrain[for_player].goodie[x, y] = terrain[for_player].goodie[x, (y - 1)];
          
        }

        //texturnumber transformation
        terrain[for_player].textur_nr[y] = terrain[for_player].textur_nr[(y - 1)];
      }



      //search the free gap

      int start_value = -1;
      int end_value = -1;

      // An edge counts as underground when the cell to its left (or right) in row 1 is empty and
      // the edge cell is solid in both row 1 and row 2. Only an underground edge may move in the
      // loop below.
      bool start_underground = false;
      bool end_underground = false;

      // Finds the first and last solid column of row 0, which at this point holds the same cells
      // as the new row 1.
      for(int x = 0; x < 31; x++)
      {
        // Once start_value is set, later x values are larger, so neither test passes again and the
        // first solid column is kept.
        if ((x <= start_value && terrain[for_player].feld[x, 0] != 0) || (start_value == -1 && terrain[for_player].feld[x, 0] != 0))
          start_value = x;

        // x keeps growing, so every solid cell moves end_value forward, and it ends on the last
        // solid column.
        if ((x >= end_value && terrain[for_player].feld[x, 0] != 0) || (end_value == -1 && terrain[for_player].feld[x, 0] != 0))
          end_value = x;

      }

      //special case if the row is empty
      if (end_value == -1 && start_value == -1)
      {
        // An empty previous row gets a default span from column 15 to column 25.
        start_value = 15;
        end_value = 25;
      }
      
      //search for underground gaps
      if (terrain[for_player].feld[start_value - 1, 1] == 0 && terrain[for_player].feld[start_value, 1] != 0 && terrain[for_player].feld[start_value, 2] != 0)
        start_underground = true;

      if (terrain[for_player].feld[end_value + 1, 1] == 0 && terrain[for_player].feld[end_value, 1] != 0 && terrain[for_player].feld[end_value, 2] != 0)
        end_underground = true;

      
      // Retries random edge moves until one gives an allowed width. The loop exits only through
      // the tests at the end of the body.
      bool endlosschleife_entgegen = false;

      int new_start = 0;
      int new_end = 0;
      int next_value = 0;

      // Allowed gap width, measured as new_end minus new_start. The lower bound comes from the
      // level and the upper bound is fixed at 25.
      int gap_min = leveldata[players[for_player].level].minwidth;
      int gap_max = 25;

      //next free array position

      while (!endlosschleife_entgegen)
      {
        new_start = start_value;
        new_end = end_value;

        // Next(8) returns 0 to 7, so next_value falls between 1 and 8.
        next_value = generator.Next(8) + 1;

        // Cases 1 and 4 shift the whole span left or right. Cases 2, 3, 5 and 6 move a single
        // edge. Case 7 narrows the span by one cell on each side, and case 8 widens it the same
        // way.
        switch (next_value)
        {
          case 1:
            new_start--;
            new_end--;
            break;
          case 2:
            new_start--;
            break;
          case 3:
            new_end--;
            break;
          case 4:
            new_start++;
            new_end++;
            break;
          case 5:
            new_start++;
            break;
          case 6:
            new_end++;
            break;
          case 7:
            new_end--;
            new_start++;
            break;
          case 8:
            new_end++;
            new_start--;
            break;
          case 9:
            break;

        }


        // A non-underground edge is put back, so it stays where it was. For example, with start
        // 10, end 20, only the start underground and case 1 drawn, the span becomes 9..20 and the
        // width grows from 10 to 11.
        if (start_underground == false)
          new_start = start_value;

        if (end_underground == false)
          new_end = end_value;


        //Array-List position collision protokoll

        if (new_start >= 1 && new_end <= 30)
        {
          // Inside columns 1 to 30, a narrower span is accepted only if it is still at least
          // gap_min wide. A wider span is accepted only up to gap_max, and a span of unchanged
          // width is always accepted.
          if ((new_end - new_start) < (end_value - start_value))
            if ((new_end - new_start) >= gap_min)
              endlosschleife_entgegen = true;

          if ((new_end - new_start) > (end_value - start_value))
            if ((new_end - new_start) <= gap_max)
              endlosschleife_entgegen = true;

          if ((new_end - new_start) == (end_value - start_value))
            endlosschleife_entgegen = true;
        }
        // Inside columns 2 to 29, any width from gap_min to gap_max is accepted, even if the width
        // jumped past the limits the previous checks allow.
        if (new_start >= 2 && new_end <= 29 && (new_end - new_start) >= gap_min && (new_end - new_start) <= gap_max)
          endlosschleife_entgegen = true;

      }

      //filling the new row with values

      terrain[for_player].textur_nr[0] = textur_z[for_player] % TerrainTexturInfo[(players[for_player].usetex - 1)].NumberOfTex;

      generator = new Random();

      // Cells from new_start to new_end become solid and take the player's texture set. All other
      // cells in columns 0 to 31 are cleared.
      for (int x = 0; x <= 31; x++)
      {
        if (x >= new_start && x <= new_end)
        {
          terrain[for_player].feld[x, 0] = players[for_player].usetex;
          terrain[for_player].feld_typ[x, 0] = 1;

          next_value = generator.Next(1000);
          // A value of 1000 is higher than any Next(1000) draw. While floadto_alpha is positive,
          // the goodie test below can pass only if setsth is 1000 or more.
          if (players[for_player].floadto_alpha > 0)
            next_value = 1000;

          // setsth is the chance per mille that a solid cell gets any goodie. The goodie is
          // written into row 1 at this column.
          if (next_value <= (leveldata[players[for_player].level].setsth))
          {
            next_value = generator.Next(1000);

            // A second draw from 0 to 999 picks the goodie. Draws up to coin_wahrscheinlichkeit
            // give a power-up, and only higher draws reach the food ranges below.
            if (next_value <= (coin_wahrscheinlichkeit))
            {
              // Chooses one of four power-ups with equal chance. Code 5 (slow) is placed outside
              // co-op, or in co-op when exactly one player is alive. Otherwise a draw of 2 places
              // nothing.
              next_value = generator.Next(4);

              if (next_value == 0)
                terrain[for_player].goodie[x, 1] = 3; //speed

              if (next_value == 1)
                terrain[for_player].goodie[x, 1] = 4; //mirror

              if (next_value == 2 && !coop)
                terrain[for_player].goodie[x, 1] = 5; //slow

              if (next_value == 2 && coop && players[0].player_isAlive && !players[1].player_isAlive)
                terrain[for_player].goodie[x, 1] = 5;

              if (next_value == 2 && coop && !players[0].player_isAlive && players[1].player_isAlive)
                terrain[for_player].goodie[x, 1] = 5;

              if (next_value == 3)
                terrain[for_player].goodie[x, 1] = 6; //invisible
            }
            else
            {
              // Cumulative ranges on the same draw. For example, with goodie 50, coke 20, poison
              // 10 and death 5: a draw of 60 gives coke, 80 gives poison, and 82 gives death
              // (201). In every case the draw must also be above coin_wahrscheinlichkeit.
              if (next_value <= (leveldata[players[for_player].level].goodie))
                terrain[for_player].goodie[x, 1] = 1;   //sprout food

              else if ((next_value > (leveldata[players[for_player].level].goodie)) && (next_value <= ((leveldata[players[for_player].level].goodie) + (leveldata[players[for_player].level].coke))))
                terrain[for_player].goodie[x, 1] = 2;   //coke

              else if ((next_value > ((leveldata[players[for_player].level].goodie) + (leveldata[players[for_player].level].coke))) && (next_value <= ((leveldata[players[for_player].level].goodie) + (leveldata[players[for_player].level].coke) + (leveldata[players[for_player].level].poison))))
                terrain[for_player].goodie[x, 1] = 101;  //poison

              else if ((next_value >= ((leveldata[players[for_player].level].goodie) + (leveldata[players[for_player].level].coke) + (leveldata[players[for_player].level].poison))) && (next_value < ((leveldata[players[for_player].level].goodie) + (leveldata[players[for_player].level].coke) + (leveldata[players[for_player].level].poison) + (leveldata[players[for_player].level].death))))
                terrain[for_player].goodie[x, 1] = 201;  //death
            }


          }

        }
        else
        {
          // Cells outside the span are left empty with type 0, which CheckCollision treats as a
          // fatal fall.
          terrain[for_player].feld[x, 0] = 0;
          terrain[for_player].feld_typ[x, 0] = 0;
        }


      }


      //feldconvertion for texture mapping
      if (terrain[for_player].feld[start_value, 1] != 0 && terrain[for_player].feld[start_value - 1, 1] == 0)
        terrain[for_player].feld_typ[start_value, 1] = 2; // top out left

      else if (terrain[for_player].feld[start_value + 1, 1] != 0 && terrain[for_player].feld[start_value - 1, 1] == 0)
        terrain[for_player].feld_typ[start_value + 1, 1] = 2;   // underground left

      // Gives edge tile types to row 1 around the previous span. The codes are 2 and 3 for outer
      // edges, 4 and 5 for a continuing line, 6 and 7 for a free edge, 8 and 9 for convex corners,
      // and 10 and 11 for concave corners. Each later test overwrites any code an earlier test set
      // on the same cell.
      if (terrain[for_player].feld[end_value, 1] != 0 && terrain[for_player].feld[end_value + 1, 1] == 0)
        terrain[for_player].feld_typ[end_value, 1] = 3;    // top out right

      else if (terrain[for_player].feld[end_value - 1, 1] != 0 && terrain[for_player].feld[end_value + 1, 1] == 0)
        terrain[for_player].feld_typ[end_value - 1, 1] = 3;  // underground right


      // The condition here is the same as in the concave-left test below. When it holds, the cell
      // to the left gets a line tile and the start cell gets code 10.
      if (terrain[for_player].feld[start_value, 1] != 0 && terrain[for_player].feld[start_value - 1, 1] != 0)
        terrain[for_player].feld_typ[start_value - 1, 1] = 4;  //line left


      if (terrain[for_player].feld[end_value, 1] != 0 && terrain[for_player].feld[end_value + 1, 1] != 0)
        terrain[for_player].feld_typ[end_value + 1, 1] = 5;  //line right


      // Applies when the start column of row 1 is empty and the column after it is solid.
      if (terrain[for_player].feld[start_value, 1] == 0 && terrain[for_player].feld[start_value + 1, 1] != 0)
        terrain[for_player].feld_typ[start_value + 1, 1] = 6;    //free left

      if (terrain[for_player].feld[end_value, 1] == 0 && terrain[for_player].feld[end_value - 1, 1] != 0)
        terrain[for_player].feld_typ[end_value - 1, 1] = 7;    //free right


      //convex corner

      if (terrain[for_player].feld[start_value, 1] != 0 && terrain[for_player].feld[start_value, 2] == 0)
        terrain[for_player].feld_typ[start_value, 1] = 8;    //convex left

      // A solid edge cell with nothing under it in row 2 is drawn as a convex corner. This
      // replaces the top-out code 3 set above.
      if (terrain[for_player].feld[end_value, 1] != 0 && terrain[for_player].feld[end_value, 2] == 0)
        terrain[for_player].feld_typ[end_value, 1] = 9;    //convex right


      //concave corner

      if (terrain[for_player].feld[start_value, 1] != 0 && terrain[for_player].feld[start_value - 1, 1] != 0)
        terrain[for_player].feld_typ[start_value, 1] = 10;    //concave left

      // Solid on both sides of the end column gives the concave-right code. It replaces any code
      // the earlier tests set on that cell.
      if (terrain[for_player].feld[end_value, 1] != 0 && terrain[for_player].feld[end_value + 1, 1] != 0)
        terrain[for_player].feld_typ[end_value, 1] = 11;    //concave right

      // Moves the texture counter on, so the next row gets the next index from the modulo above.
      textur_z[for_player]++;

      if (coop)
      {
        // In co-op, player 1's terrain entry is set to player 0's, so both players play on the
        // rows generated for player 0.
        terrain[1] = terrain[0];
      }

    }
    /// <summary>
    /// Draws one player's worm: 300 body segments plus a head sprite. The tint depends on
    /// invisibility, blinking and explosion state, and each later state overrides the one before
    /// it.
    /// </summary>
    void DrawPlayer(int for_player)
    {
      Matrix rot = Matrix.CreateRotationZ(players[for_player].player_angel);

      // Rotates the up vector (0, -1) by the worm's angle. Other code reads player_direction as
      // the heading.
      players[for_player].player_direction = Vector2.Transform(new Vector2(0, -1), rot);

      Color colorcount = Color.White;
      Color body_colorcount = Color.White;

      // While invisible, the head alpha follows invisible_count, and the body uses one tenth of
      // that value.
      if (players[for_player].invisible > 0)
      {
        colorcount = new Color(new Vector4(players[for_player].invisible_count, players[for_player].invisible_count, players[for_player].invisible_count, players[for_player].invisible_count));
        body_colorcount = new Color(new Vector4((players[for_player].invisible_count / 10), (players[for_player].invisible_count / 10), (players[for_player].invisible_count / 10), (players[for_player].invisible_count / 10)));
      }

      // Blinking overrides invisibility. The worm is fully opaque white when blinken is 1 and
      // fully transparent otherwise.
      if (players[for_player].blinken_countdown > 0)
      {
        if (players[for_player].blinken == 1)
        {
          colorcount = new Color(new Vector4(1, 1, 1, 1));
          body_colorcount = new Color(new Vector4(1, 1, 1, 1));

        }
        else
        {
          colorcount = new Color(new Vector4(0, 0, 0, 0));
          body_colorcount = new Color(new Vector4(0, 0, 0, 0));
        }

      }

      // While exploding, the tint comes from explosion_count. The body colour is a quarter of the
      // head colour in every channel, alpha included.
      if (players[for_player].explosion_count > 0)
      {
        colorcount = new Color(new Vector4((players[for_player].explosion_count * 6 / 100), (players[for_player].explosion_count * 6 / 100), (players[for_player].explosion_count * 6 / 100), (players[for_player].explosion_count * 6 / 100)));
        body_colorcount = new Color(new Vector4((colorcount.R / 255f), (colorcount.G / 255f), (colorcount.B / 255f), (players[for_player].explosion_count * 6 / 100)) / 4);
      }



      int body_counter = 0;

      // Segment x is drawn 2 pixels below segment x-1. It uses the segment's own X offset and
      // angle from playerbody and the top 15 pixel rows of the body texture. Layer depth adds 0.1
      // for player 1.
      for (int x = 0; x <= 299; x++)
      {
        if (players[for_player].explosion_count <= 0)
        {
          spriteBatch.Draw(body[for_player], new Vector2(playerbody[for_player].position[x].X + players[for_player].player_position.X, screen_y - players[for_player].player_spriteposition_y + (2 * x)), new Rectangle(0, 0, body[for_player].Width, 15), body_colorcount, playerbody[for_player].angel[x], new Vector2(body[for_player].Width / 2, 0), new Vector2(1, 1), SpriteEffects.None, 0.11f + 0.1f * for_player);
        }
        else
        {
          // While exploding, a scale computed from explosion_count replaces the fixed (1, 1)
          // scale.
          spriteBatch.Draw(body[for_player], new Vector2(playerbody[for_player].position[x].X + players[for_player].player_position.X, screen_y - players[for_player].player_spriteposition_y + (2 * x)), new Rectangle(0, 0, body[for_player].Width, 15), body_colorcount, playerbody[for_player].angel[x], new Vector2(body[for_player].Width / 2, 0), 1 - (15 - players[for_player].explosion_count) / 15, SpriteEffects.None, 0.11f + 0.1f * for_player);
        }
        body_counter++;

      }


      // The head sits 19 pixels above the first segment. It is shifted sideways by 25 pixels per
      // unit of angle and drawn at a depth 0.01 below its body.
      if (players[for_player].explosion_count <= 0)
        spriteBatch.Draw(playertex[for_player], new Vector2((screen_x / 2) + players[for_player].player_spriteposition + players[for_player].player_position.X + players[for_player].player_angel * 25f, screen_y - players[for_player].player_spriteposition_y - 19), new Rectangle(0, 0, playertex[for_player].Width, playertex[for_player].Height), colorcount, players[for_player].player_angel, new Vector2(playertex[for_player].Width / 2, 0), new Vector2(1, 1), SpriteEffects.None, (0.1f + 0.1f * for_player));

      else
        spriteBatch.Draw(playertex[for_player], new Vector2((screen_x / 2) + players[for_player].player_spriteposition + players[for_player].player_position.X + players[for_player].player_angel * 25f, screen_y - players[for_player].player_spriteposition_y - 19), new Rectangle(0, 0, playertex[for_player].Width, playertex[for_player].Height), colorcount, players[for_player].player_angel, new Vector2(playertex[for_player].Width / 2, 0), 1 - (15 - players[for_player].explosion_count) / 15, SpriteEffects.None, (0.1f + 0.1f * for_player));

    }

    /// <summary>
    /// Moves the player's horizontal scroll offset a fraction of the way toward its target each
    /// call, which gives a smooth follow. In co-op, it also joins both players' offsets.
    /// </summary>
    void UpdateCamera(int for_player)
    {
      float cam = 0;


      if (numberofplayers != 2 || coop)
      {
        // The target makes position.X plus spriteposition equal zero, and 1 percent of the error
        // is applied each call. For example, a sum of 200 gives cam = -2, so position.X drops by
        // 2.
        if ((players[for_player].player_position.X + players[for_player].player_spriteposition) != 0)
          cam = (((players[for_player].player_position.X + players[for_player].player_spriteposition) * (-1)) / 100);
      }
      else       //numberofplayers == 2
      {
        // Split-screen versus targets a sum of -screen_x/4 instead, and it closes 4 percent of the
        // error per call because of the factor 4.
        if ((players[for_player].player_position.X + players[for_player].player_spriteposition + screen_x / 4) != 0)
          cam = (((players[for_player].player_position.X + players[for_player].player_spriteposition + screen_x / 4) * (-1)) / 100);

        cam *= 4;
      }


      players[for_player].player_position.X += cam;

      // In co-op, while both players are alive, both offsets are set to their average. If player 0
      // is dead, it takes player 1's offset. If only player 1 is dead, nothing is changed.
      if (coop == true)
      {
        if (players[0].player_isAlive && players[1].player_isAlive)
        {
          players[0].player_position.X = (players[0].player_position.X + players[1].player_position.X) / 2;
          players[1].player_position.X = players[0].player_position.X;

        }
        else
        {

          if (!players[0].player_isAlive)
          {
            players[0].player_position.X = players[1].player_position.X;
          }

        }
        
      }

    }
    /// <summary>
    /// Debug view: draws the 40-pixel cell grid pixel by pixel, scrolled with the player, and
    /// outlines the cell CheckCollision last tested.
    /// </summary>
    void ShowGridOnScreen(int for_player)
    {

      // The 1x1 texture is created once. Its pixel is set to black on every call, and drawing it
      // with a white tint keeps it black.
      if (whitePoint == null)
        whitePoint = new Texture2D(device, 1, 1);
      Color[] whiteTexture = new Color[1];
      whiteTexture[0] = Color.Black;
      whitePoint.SetData<Color>(whiteTexture);

      for (int x = 0; x <= screen_x; x++)
        for (int y = 0; y <= 23; y++)
          spriteBatch.Draw(whitePoint, new Vector2(x + players[for_player].player_position.X, (y * 40) - 200 + (players[for_player].player_position.Y % 40)), Color.White);


      // Draws 32 vertical lines, one at each column boundary, shifted by the horizontal offset.
      for (int x = 0; x <= 31; x++)
        for (int y = 0; y <= screen_y; y++)
          spriteBatch.Draw(whitePoint, new Vector2(x * 40 + players[for_player].player_position.X, y + (players[for_player].player_position.Y % 40)), Color.White);




      // Uses the same -200 and remainder offsets as the horizontal lines, so the highlight lines
      // up with the grid rows.
      spriteBatch.Draw(balken_tex[1], new Rectangle(((int)(checked_x * 40 + players[for_player].player_position.X)), ((int)(checked_y * 40 - 200 + (players[for_player].player_position.Y % 40))), 40, 40), Color.White);

    }
    /// <summary>
    /// Finds the grid cell under the worm's head and acts on it. An empty cell or a death goodie
    /// kills the worm. Other goodies are used up, change the player's modes, size and score
    /// multiplier, and play sounds.
    /// </summary>
    void CheckCollision(int for_player)
    {
      int worm_x = screen_x / 2 + (int)players[for_player].player_spriteposition;
      int check_x = 0;
      int check_y = 0;

      // Matches columns whose 40-pixel span includes worm_x. On a boundary both neighbours match
      // and the higher one wins: worm_x 400 gives column 10. If no column matches, check_x stays
      // 0.
      for (int x = 0; x <= 31; x++)
      {
        if (((x * 40) <= worm_x) && ((x * 40 + 40) >= worm_x))
          check_x = x;

      }

      // Turns the head's screen height into a row index. For example, spriteposition_y 200 with a
      // scroll remainder of 0 gives 720/40 = 18, and the increment below makes it 19.
      check_y = (int)((920 - players[for_player].player_spriteposition_y - (players[for_player].player_position.Y % 40)) / 40);

      check_y++;

      // Keeps the row between 0 and 23 so the grid index stays valid.
      if (check_y < 0)
        check_y = 0;
      if (check_y > 23)
        check_y = 23;

      // Saved for ShowGridOnScreen.
      checked_x = check_x;
      checked_y = check_y;

      // Falling into an empty cell always kills the worm, even while it is blinking, and starts
      // the 15-step explosion.
      if (terrain[for_player].feld[check_x, check_y] == 0)
      {
        CheckDeath(for_player);
        players[for_player].explosion_count = 15;
        sound_death.Play();
      }

      // Codes 1 to 100 are beneficial goodies. Each branch clears the cell, so later branches in
      // this call cannot match the same cell again.
      if (terrain[for_player].goodie[check_x, check_y] > 0)
        if (terrain[for_player].goodie[check_x, check_y] <= 100)
        {

          // Invisible: sets both the invisible timer and invisible_count.
          if (terrain[for_player].goodie[check_x, check_y] == 6) //invisible
          {
            sound_invisible.Play();
            terrain[for_player].goodie[check_x, check_y] = 0;
            players[for_player].invisible = 100;
            players[for_player].invisible_count = 1;



            // Power-up points double with the multiplier: 1000, 2000, 4000 and 8000 for multi 1 to
            // 4, with an extra sound at 4. Any other multi gives 500.
            if (players[for_player].multi == 1)
            {
              players[for_player].score += 1000;
              players[for_player].scorestring = "1000";
            }
            else if (players[for_player].multi == 2)
            {
              players[for_player].score += 2000;
              players[for_player].scorestring = "2000";
            }
            else if (players[for_player].multi == 3)
            {
              players[for_player].score += 4000;
              players[for_player].scorestring = "4000";
            }
            else if (players[for_player].multi == 4)
            {
              players[for_player].score += 8000;
              players[for_player].scorestring = "8000";
              sound_yeah.Play();
            }
            else
            {
              players[for_player].score += 500;
              players[for_player].scorestring = "500";
            }
            // Shows scorestring as a popup at full opacity.
            players[for_player].score_alpha = 1f;
            sound_eat.Play();
          }


          // In co-op with exactly one worm alive, code 5 revives the other worm instead of
          // slowing. The revived worm copies this worm's position and angle, and its power-up
          // modes are cleared.
          if (terrain[for_player].goodie[check_x, check_y] == 5 && coop && players[0].player_isAlive && !players[1].player_isAlive
              || terrain[for_player].goodie[check_x, check_y] == 5 && coop && !players[0].player_isAlive && players[1].player_isAlive)
          {
            // Clearing the cell first stops the slow branch below from also firing on this pickup.
            terrain[for_player].goodie[check_x, check_y] = 0;
            sound_yeah.Play();
            int for_player_swap = 0;

            if (for_player == 0)
              for_player_swap = 1;

            players[for_player_swap].player_spriteposition = players[for_player].player_spriteposition;
            players[for_player_swap].player_spriteposition_y = players[for_player].player_spriteposition_y;
            players[for_player_swap].player_angel = players[for_player].player_angel;
            players[for_player_swap].player_direction = players[for_player].player_direction;
            players[for_player_swap].player_isAlive = true;
            players[for_player_swap].blinken = 1;
            players[for_player_swap].blinken_count = 15;
            // The revived worm gets a blink countdown of 180, and during it death goodies cannot
            // kill it.
            players[for_player_swap].blinken_countdown = 180;
            players[for_player_swap].invisible = 0;
            players[for_player_swap].speedmode = 0;
            players[for_player_swap].mirrormode = 0;
            players[for_player_swap].slowmode = 0;

          }

          // Slow applies outside co-op, or in co-op when both worms are alive.
          if (terrain[for_player].goodie[check_x, check_y] == 5 && !coop || terrain[for_player].goodie[check_x, check_y] == 5 && coop && players[0].player_isAlive && players[1].player_isAlive) //slow
          {
            sound_slow.Play();
            terrain[for_player].goodie[check_x, check_y] = 0;
            players[for_player].slowmode = 100;
            if (players[for_player].multi == 1)
            {
              players[for_player].score += 1000;
              players[for_player].scorestring = "1000";
            }
            else if (players[for_player].multi == 2)
            {
              players[for_player].score += 2000;
              players[for_player].scorestring = "2000";
            }
            else if (players[for_player].multi == 3)
            {
              players[for_player].score += 4000;
              players[for_player].scorestring = "4000";
            }
            else if (players[for_player].multi == 4)
            {
              sound_yeah.Play();
              players[for_player].score += 8000;
              players[for_player].scorestring = "8000";
            }
            else
            {
              players[for_player].score += 500;
              players[for_player].scorestring = "500";
            }
            players[for_player].score_alpha = 1f;
            sound_eat.Play();
          }

          // Mirror mode lasts for a count of 100 and uses the same point table as the other
          // power-ups.
          if (terrain[for_player].goodie[check_x, check_y] == 4) //mirror
          {
            sound_mirror.Play();
            terrain[for_player].goodie[check_x, check_y] = 0;
            players[for_player].mirrormode = 100;
            if (players[for_player].multi == 1)
            {
              players[for_player].score += 1000;
              players[for_player].scorestring = "1000";
            }
            else if (players[for_player].multi == 2)
            {
              players[for_player].score += 2000;
              players[for_player].scorestring = "2000";
            }
            else if (players[for_player].multi == 3)
            {
              players[for_player].score += 4000;
              players[for_player].scorestring = "4000";
            }
            else if (players[for_player].multi == 4)
            {
              players[for_player].score += 8000;
              players[for_player].scorestring = "8000";
              sound_yeah.Play();
            }
            else
            {
              players[for_player].score += 500;
              players[for_player].scorestring = "500";
            }
            players[for_player].score_alpha = 1f;
            sound_eat.Play();
          }

          // Speed mode lasts for a count of 100 and uses the same point table.
          if (terrain[for_player].goodie[check_x, check_y] == 3) //speed
          {
            sound_speed.Play();
            terrain[for_player].goodie[check_x, check_y] = 0;
            players[for_player].speedmode = 100;
            if (players[for_player].multi == 1)
            {
              players[for_player].score += 1000;
              players[for_player].scorestring = "1000";
            }
            else if (players[for_player].multi == 2)
            {
              players[for_player].score += 2000;
              players[for_player].scorestring = "2000";
            }
            else if (players[for_player].multi == 3)
            {
              players[for_player].score += 4000;
              players[for_player].scorestring = "4000";
            }
            else if (players[for_player].multi == 4)
            {
              players[for_player].score += 8000;
              players[for_player].scorestring = "8000";
              sound_yeah.Play();
            }
            else
            {
              players[for_player].score += 500;
              players[for_player].scorestring = "500";
            }
            players[for_player].score_alpha = 1f;
            sound_eat.Play();
          }

          // Cola adds 20 to incbelch. Its points are 30 times a power of two: 60, 120, 240 and 480
          // for multi 1 to 4, and 30 otherwise.
          if (terrain[for_player].goodie[check_x, check_y] == 2) //Cola
          {
            sound_cola.Play();
            terrain[for_player].goodie[check_x, check_y] = 0;
            players[for_player].incbelch += 20;

            if (players[for_player].multi == 1)
            {
              players[for_player].score += 60;
              players[for_player].scorestring = "60";
            }
            else if (players[for_player].multi == 2)
            {
              players[for_player].score += 120;
              players[for_player].scorestring = "120";
            }
            else if (players[for_player].multi == 3)
            {
              players[for_player].score += 240;
              players[for_player].scorestring = "240";
            }
            else if (players[for_player].multi == 4)
            {
              players[for_player].score += 480;
              players[for_player].scorestring = "480";
            }
            else
            {
              players[for_player].score += 30;
              players[for_player].scorestring = "30";
            }

            players[for_player].score_alpha = 1f;
          }
          else if (terrain[for_player].goodie[check_x, check_y] == 1)
          {
            // Food is also cleared from the other player's grid in co-op, so it cannot be eaten
            // twice.
            terrain[for_player].goodie[check_x, check_y] = 0; // Food
            if (coop)
              if (for_player == 0)
                terrain[1].goodie[check_x, check_y] = 0;
              else
                if (for_player == 1)
                  terrain[0].goodie[check_x, check_y] = 0;

            // Food adds 10 to growth and 3 to incbrake.
            players[for_player].player_grow += 10;


            // Points come from multi before it is raised. For example, multi 2 gives 40 points and
            // then multi becomes 3.
            if (players[for_player].multi == 1)
              players[for_player].score += 20;
            else if (players[for_player].multi == 2)
              players[for_player].score += 40;
            else if (players[for_player].multi == 3)
              players[for_player].score += 80;
            else if (players[for_player].multi == 4)
              players[for_player].score += 160;
            else
              players[for_player].score += 10;

            // Each food raises the multiplier by one up to a cap of 4, and it resets multicount.
            players[for_player].multi++;
            players[for_player].multicount = 0;
            if (players[for_player].multi > 4)
            {
              players[for_player].multi = 4;
            }

            players[for_player].incbrake += 3;
            sound_eat.Play();
          }



        }

      // Codes 101 to 199 are poison: the worm shrinks, the multiplier drops to 0, and multicount
      // goes to 100.
      if (terrain[for_player].goodie[check_x, check_y] > 100)   //poison
        if (terrain[for_player].goodie[check_x, check_y] <= 199)
        {
          terrain[for_player].goodie[check_x, check_y] = 0;
          players[for_player].player_shrink += 10;
          players[for_player].multi = 0;
          players[for_player].multicount = 100;
          sound_poison.Play();
        }

      // Codes 201 to 300 are death goodies.
      if (terrain[for_player].goodie[check_x, check_y] > 200)   //death
        if (terrain[for_player].goodie[check_x, check_y] <= 300)
        {
          // While the worm is blinking after a revive, the death goodie is left in place and does
          // nothing.
          if (players[for_player].blinken_countdown <= 0)
          {
            terrain[for_player].goodie[check_x, check_y] = 0;
            CheckDeath(for_player);
            players[for_player].explosion_count = 15;
            sound_death.Play();
          }
        }


    }

    /// <summary>
    /// Copies all texture pixels into a new array of Width times Height colours, in the order
    /// Texture2D.GetData returns them, row by row.
    /// </summary>
    public Color[] GetColorMap(Texture2D texture)
    {
      Color[] retVal = new Color[texture.Width * texture.Height];

      texture.GetData(retVal);

      return retVal;

    }


  }




}
