/*
 * Loads every asset the game draws or plays and sizes the window, once, when XNA calls LoadContent
 * after Initialize. It fills Game1 fields shared with the rest of the partial class: fonts, sound
 * effects, the looping background song, single textures, and arrays indexed by state, level or
 * character. Four 400x5 solid-color bar textures are built in code rather than loaded, so they
 * need the graphics device stored at the top first. The largest block fills TerrainTexturInfo for
 * terrain types 1 to 7, each with base, corner, goodie, poison and death images; later types reuse
 * the terrain03 item images, and a few slots are replaced after their loop. UnloadContent does
 * nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System;

namespace SpaceWorm2
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// XNA calls this from base.Initialize, before the first Update or Draw, so every field set
        /// below is in place by the time the game loop reads it.
        /// </summary>
        protected override void LoadContent()
        {
            // device is stored first because the hand-built bar textures further down are created
            // on it; moving this below them would hand them an unset device.
            device = graphics.GraphicsDevice;
            // The preferred back-buffer size and windowed mode only take effect at ApplyChanges,
            // so all three settings are staged and then applied together.
            graphics.PreferredBackBufferWidth = screen_x;
            graphics.PreferredBackBufferHeight = screen_y;
            graphics.IsFullScreen = false;
            graphics.ApplyChanges();
            this.Window.Title = "Nice Try - xbox360 - (c)2010 Sam Example";

            // Schriftart laden
            font = Content.Load<SpriteFont>("SpriteFont1");
            // Content.Load resolves asset names against the content project; an unknown name
            // throws ContentLoadException, and every load after it in this method is skipped.
            font2 = Content.Load<SpriteFont>("SpriteFont2");

            // Sounds laden
            sound_cola = Content.Load<SoundEffect>("cola1");
            sound_invisible = Content.Load<SoundEffect>("invisible1");
            sound_mirror = Content.Load<SoundEffect>("mirror1");
            sound_slow = Content.Load<SoundEffect>("slow1");
            sound_speed = Content.Load<SoundEffect>("speed1");
            sound_yeah = Content.Load<SoundEffect>("yeah1");

            sound_belch = Content.Load<SoundEffect>("sound_belch");
            sound_eat = Content.Load<SoundEffect>("sound_eat");
            sound_poison = Content.Load<SoundEffect>("sound_poison");
            sound_death = Content.Load<SoundEffect>("sound_death");

            // Hintergrundmusik laden
            bgSong = Content.Load<Song>("worm");
            // IsRepeating only makes MediaPlayer loop whatever it plays; bgSong is loaded here but
            // not started.
            MediaPlayer.IsRepeating = true;

            // One SpriteBatch for the game, bound to the same device that is stored in device.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // MainMenUe
            pressstart1 = Content.Load<Texture2D>("press_s1");
            pressstart2 = Content.Load<Texture2D>("press_s2");
            init = Content.Load<Texture2D>("init");

            // Level Start Texture
            ls_tex = new Texture2D[3];
            for (int i = 0; i < 3; i++)
            {
                // i is 0-based but the asset names are 1-based, so slot 0 holds ls_1 and slot 2
                // holds ls_3.
                ls_tex[i] = Content.Load<Texture2D>("ls_" + (i + 1));
            }

            // Hig Score Background
            hs1 = Content.Load<Texture2D>("hs1");
            hs2 = Content.Load<Texture2D>("hs2");

            // NEW High Score Board TextUre
            hsboard = new Texture2D[3];
            for (int i = 0; i < 3; i++)
            {
                // Same offset as the level-start images: hsboard[0] is newhigh1 and hsboard[2] is
                // newhigh3.
                hsboard[i] = Content.Load<Texture2D>("newhigh" + (i + 1));
            }

            // NEW High Score Place TextUre
            hsplace = new Texture2D[10];
            for (int i = 0; i < 10; i++)
            {
                // Slot i holds place(i+1), so place 1 is hsplace[0] and place 10 is hsplace[9];
                // code that indexes by a 1-based rank has to subtract one.
                hsplace[i] = Content.Load<Texture2D>("place" + (i + 1));
            }

            // Purchase Pause
            purchasetex = Content.Load<Texture2D>("purchase");
            pausetex = Content.Load<Texture2D>("pause");

            // Player is Rescued
            rescueTex = new Texture2D[2];
            rescueTex[0] = Content.Load<Texture2D>("resc1");
            rescueTex[1] = Content.Load<Texture2D>("resc2");

            // Explotion Objects
            explosionTexture = Content.Load<Texture2D>("boom");

            // Explotion Objects
            star = Content.Load<Texture2D>("star");

            // PowerUp Sword Texture
            hungry = Content.Load<Texture2D>("hungry");
            invisible = Content.Load<Texture2D>("invisible");
            brake = Content.Load<Texture2D>("brake");
            mirror = Content.Load<Texture2D>("mirrow");

            // Booster
            turbo = Content.Load<Texture2D>("turbo");

            // Score Board
            scoreBoard = Content.Load<Texture2D>("scoreboard");

            // Background Texture
            background_tex1 = Content.Load<Texture2D>("sky01");

            // Player Texture
            playertex = new Texture2D[4];
            // Slots 0, 2 and 3 all name player1; ContentManager caches assets by name, so those
            // three slots share one Texture2D instance and only slot 1 differs.
            playertex[0] = Content.Load<Texture2D>("player1");
            playertex[1] = Content.Load<Texture2D>("player2");
            playertex[2] = Content.Load<Texture2D>("player1");
            playertex[3] = Content.Load<Texture2D>("player1");

            // Body Texture
            body = new Texture2D[4];
            // Same pattern as playertex: body2 sits in slot 1, and slots 0, 2 and 3 share the
            // cached body texture.
            body[0] = Content.Load<Texture2D>("body");
            body[1] = Content.Load<Texture2D>("body2");
            body[2] = Content.Load<Texture2D>("body");
            body[3] = Content.Load<Texture2D>("body");

            // + Texture
            char_plus = Content.Load<Texture2D>("ch_plus");

            // Characters Texture
            char_tex = new Texture2D[10];
            for (int j = 0; j < 10; j++)
            {
                // Unlike the arrays above, index and name match here: char_tex[j] is ch_j for j
                // from 0 to 9.
                char_tex[j] = Content.Load<Texture2D>("ch_" + j);
            }

            // Characters Texture
            chara_tex = new Texture2D[30];
            // j runs from 0 to 28, loading cha_1 to cha_29 into slots 0 to 28 of the 30-slot
            // array, so slot j holds cha_(j+1).
            for (int j = 0; j < 29; j++)
            {
                chara_tex[j] = Content.Load<Texture2D>("cha_" + (j + 1));
            }

            // MultiplyStar Texture
            multi_tex = new Texture2D[4];
            multifull_tex = new Texture2D[4];
            // Slot k holds the x(2^(k+1)) image, with its full variant at the same index in
            // multifull_tex: k=0 is x2, k=2 is x8, k=3 is x16. Both arrays have to stay in step
            // when a multiplier is added.
            multi_tex[0] = Content.Load<Texture2D>("x2");
            multifull_tex[0] = Content.Load<Texture2D>("x2full");
            multi_tex[1] = Content.Load<Texture2D>("x4");
            multifull_tex[1] = Content.Load<Texture2D>("x4full");
            multi_tex[2] = Content.Load<Texture2D>("x8");
            multifull_tex[2] = Content.Load<Texture2D>("x8full");
            multi_tex[3] = Content.Load<Texture2D>("x16");
            multifull_tex[3] = Content.Load<Texture2D>("x16full");

            // Power Up Balken
            balken_tex = new Texture2D[4];
            // Each bar is 400 pixels wide and 5 high and is created directly on device, which is
            // why device has to be assigned above.
            balken_tex[0] = new Texture2D(device, 400, 5);
            balken_tex[1] = new Texture2D(device, 400, 5);
            balken_tex[2] = new Texture2D(device, 400, 5);
            balken_tex[3] = new Texture2D(device, 400, 5);

            // Set the color to 2000 pixels
            Color[] color = new Color[400 * 5];
            for (int x = 0; x < 400; ++x)
            {
                for (int y = 0; y < 5; ++y)
                {
                    color[x + y * 400] = Color.White;
                }
            }
            // Slot 0 is solid white. The same array is reused for the next three bars, and each
            // pass rewrites all 2000 entries before its SetData, so no pixel of the previous color
            // carries over.
            balken_tex[0].SetData(color);

            for (int x = 0; x < 400; ++x)
            {
                for (int y = 0; y < 5; ++y)
                {
                    color[x + y * 400] = Color.Red;
                }
            }
            // Slot 1 is solid red; slot 2 below is blue and slot 3 black, in that index order.
            balken_tex[1].SetData(color);

            for (int x = 0; x < 400; ++x)
            {
                for (int y = 0; y < 5; ++y)
                {
                    color[x + y * 400] = Color.Blue;
                }
            }
            balken_tex[2].SetData(color);

            for (int x = 0; x < 400; ++x)
            {
                for (int y = 0; y < 5; ++y)
                {
                    color[x + y * 400] = Color.Black;
                }
            }
            balken_tex[3].SetData(color);

            belch = Content.Load<Texture2D>("belch");

            // MENUE Textures
            MenueTex = new Texture2D[3, 6]; // Tex , Mode
            // Row 0 gets mainmenue_1 to mainmenue_5, and row 1 gets the same names with a y
            // suffix, e.g. (i=1, j=2) loads mainmenue_3y. i stops at 1, so row 2 is not touched by
            // this loop.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (i == 0)
                    {
                        MenueTex[i, j] = Content.Load<Texture2D>("mainmenue_" + (j + 1));
                    }
                    else
                    {
                        MenueTex[i, j] = Content.Load<Texture2D>("mainmenue_" + (j + 1) + "y");
                    }
                }
            }
            // The loop put mainmenue_5 into column 4; these lines replace column 4 with the _6
            // images and put the _5 images into column 5. They have to stay after the loop, or the
            // loop would overwrite them.
            MenueTex[0, 4] = Content.Load<Texture2D>("mainmenue_6");
            MenueTex[1, 4] = Content.Load<Texture2D>("mainmenue_6y");
            MenueTex[0, 5] = Content.Load<Texture2D>("mainmenue_5");
            MenueTex[1, 5] = Content.Load<Texture2D>("mainmenue_5y");
            // Row 2 receives only columns 1 to 3, the g variants of images 2 to 4; its other
            // columns are not assigned in this method.
            MenueTex[2, 1] = Content.Load<Texture2D>("mainmenue_2g");
            MenueTex[2, 2] = Content.Load<Texture2D>("mainmenue_3g");
            MenueTex[2, 3] = Content.Load<Texture2D>("mainmenue_4g");


            // Terrain Texture Struct
            TerrainTexturInfo = new TexturContainer[8];       // Type, SubTex
            // Only allocated here; nothing in this method fills it.
            leftCornerTextureColorMap = new leftCornerTextureColorMapStruct[2, 10]; // leftCornerTexture[0, ] normal, [1, ] bordertex

            // TYPE 1  --------------------------------------------------------------------------------------------------------------------
            int tType = 1;
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            // The loop bound reads NumberOfTex, so that field has to be set first and must not
            // exceed the array length; here both are 4, loading terrain03-1 to terrain03-4 into
            // slots 0 to 3.
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain03-" + (i + 1));
            }
            // The corner array has six slots but the loop fills five: terrain03-l1 to l5 go into
            // slots 0 to 4.
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain03-l" + (i + 1));
            }
            // Six goodie images, with slot i holding terrain03-g(i+1).
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            // Poison and death each hold a single image at slot 0.
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 2  --------------------------------------------------------------------------------------------------------------------
            tType = 2;
            // Type 2 swaps only the base and corner images to the terrain04 set; its goodie,
            // poison and death images stay on terrain03.
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain04-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain04-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 3  --------------------------------------------------------------------------------------------------------------------
            tType = 3;
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain05-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain05-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            // This has to run after the goodie loop: the loop first put terrain03-g1 into slot 0,
            // and this line replaces only that slot. Type 3 thus has its own first goodie and
            // shares slots 1 to 5 with the other types.
            TerrainTexturInfo[tType].goodieTexture[0] = Content.Load<Texture2D>("terrain05-g1");
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                // Type 3 loads its own poison image, terrain05-p1, while its death image stays
                // terrain03-d1.
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain05-p" + (i + 1));
            }
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 4  --------------------------------------------------------------------------------------------------------------------
            tType = 4;
            // Type 4 uses terrain06 base and corners with all item images taken from terrain03.
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain06-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain06-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 5  --------------------------------------------------------------------------------------------------------------------
            tType = 5;
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain07-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain07-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            // Same replacement as in type 3: slot 0 becomes terrain07-g1, and slots 1 to 5 keep
            // terrain03-g2 to g6.
            TerrainTexturInfo[tType].goodieTexture[0] = Content.Load<Texture2D>("terrain07-g1");
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            // This overrides the terrain03-p1 just loaded, so type 5 uses the terrain05 poison
            // image. Because of the content cache, it is the same texture instance that type 3
            // holds.
            TerrainTexturInfo[tType].poisonTexture[0] = Content.Load<Texture2D>("terrain05-p1");
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 6  --------------------------------------------------------------------------------------------------------------------
            tType = 6;
            // Type 6 uses terrain08 base and corners and the default terrain03 item images.
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain08-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain08-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + (i + 1));
            }

            // TYPE 7  --------------------------------------------------------------------------------------------------------------------
            tType = 7;
            TerrainTexturInfo[tType].inLane = true;
            TerrainTexturInfo[tType].NumberOfTex = 4;
            TerrainTexturInfo[tType].TerrainTexture = new Texture2D[4];
            for (int i = 0; i < TerrainTexturInfo[tType].NumberOfTex; i++)
            {
                TerrainTexturInfo[tType].TerrainTexture[i] = Content.Load<Texture2D>("terrain09-" + (i + 1));
            }
            TerrainTexturInfo[tType].leftCornerTexture = new Texture2D[6];
            for (int i = 0; i < 5; i++)
            {
                TerrainTexturInfo[tType].leftCornerTexture[i] = Content.Load<Texture2D>("terrain09-l" + (i + 1));
            }
            TerrainTexturInfo[tType].goodieTexture = new Texture2D[6];
            for (int i = 0; i < 6; i++)
            {
                TerrainTexturInfo[tType].goodieTexture[i] = Content.Load<Texture2D>("terrain03-g" + (i + 1));
            }
            TerrainTexturInfo[tType].poisonTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].poisonTexture[i] = Content.Load<Texture2D>("terrain03-p" + (i + 1));
            }
            // Like type 5, type 7 replaces its poison image with terrain05-p1 after the loop,
            // while its goodies stay the terrain03 defaults.
            TerrainTexturInfo[tType].poisonTexture[0] = Content.Load<Texture2D>("terrain05-p1");
            TerrainTexturInfo[tType].deathTexture = new Texture2D[1];
            for (int i = 0; i < 1; i++)
            {
                TerrainTexturInfo[tType].deathTexture[i] = Content.Load<Texture2D>("terrain03-d" + ( i + 1));
            }
        }

        /// <summary>
        /// Nothing is released here; assets loaded through Content belong to the ContentManager,
        /// which frees them when it is unloaded or disposed.
        /// </summary>
        protected override void UnloadContent()
        {
        }
    }
}
