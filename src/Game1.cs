/*
 * Sets up the game window and gamer services, then resets the state for a session across four
 * fixed player slots. Initialize allocates the players array and each slot's three-letter name
 * buffer, then calls InitGame. InitGame fills an eight-entry level table, gives each slot a
 * 300-segment body, resets every player statistic and builds a 32 by 24 terrain grid per slot.
 * InitGame reads players and their last_input arrays but never allocates them, so Initialize must
 * run before any call to it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
namespace SpaceWorm2
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        GraphicsDevice device;

        /// <summary>
        /// All three arrays have four slots indexed by player number; players is allocated once in
        /// Initialize and only has its fields reset by InitGame, while playerbody and terrain are
        /// reallocated on every InitGame call.
        /// </summary>
        PlayerData[] players;
        PlayerBodyStruct[] playerbody;
        Terrain[] terrain;


        TexturContainer[] TerrainTexturInfo;
        leftCornerTextureColorMapStruct[,] leftCornerTextureColorMap;

        /// <summary>
        /// Allocated with 10 entries, but InitGame fills only indices 0 to 7, so entries 8 and 9
        /// keep default zero values; maxlevel holds the last filled index.
        /// </summary>
        LevelStruct[] leveldata;
        SpriteFont font;
        SpriteFont font2;
        Song bgSong;
        int purchasecount = 0;
        int checked_x = 0;
        int checked_y = 0;
        HighScoreData akt_hs = new HighScoreData(10);
        HighScoreData akt_hs2 = new HighScoreData(10);
        int behind_pictures = 9;
        int behind_count = 0;
        Texture2D behind_picture;
        int behind_ticker = 0;
        float behind_fillin = -1f;
        float initscale = 1;
        float initfade = 0;
        int trialticker = -1;
        bool gamePause = false;

        bool ShowGrid = false;
        int keyup;
        bool pause = false;
        /// <summary>
        /// InitGame allocates padup, textur_z and GameControls with one entry per controller slot,
        /// four in all.
        /// </summary>
        int[] padup;
        int[] textur_z;
        float balkenalpha;
        int balkenalpha_dir;

        float cokeangel;
        float hungry_alpha = 0;
        float hungry_scale = 0;
        


        int maxlevel;
        int GameMode = 1;

        int numberofplayers = 2;
        bool coop = true;

        /// <summary>
        /// InitGame allocates six entries and sets each to 1.0.
        /// </summary>
        float[] MenueScale;
        int MenueSelected = 0;

        float Textx = 0;

        int lastgame = -1;
        int startsound = -1;

        /// <summary>
        /// InitGame centres the body segments horizontally at screen_x / 2, which is 640 with these
        /// values.
        /// </summary>
        int screen_x = 1280;
        int screen_y = 720;

        Texture2D purchasetex;
        Texture2D pausetex;
        Texture2D pressstart1, pressstart2;
        Texture2D init;

        Texture2D hs1, hs2;

        Texture2D[] hsboard;
        Texture2D[] hsplace;

        int ScoreBoardForPlayer=0;

        bool devicepending = false;
        bool gotDevice;
        IAsyncResult IAresult;
        StorageDevice st_device;
        int selectdevicecount=-1;
        int coin_wahrscheinlichkeit;
        int cokeangel_dir;
        float coinangel = 0;

        Texture2D[] ls_tex;
        Texture2D explosionTexture;
        Texture2D star;

        Texture2D background_tex1;

        Texture2D[] playertex;

        GamePadState[] GameControls;

        Texture2D[] body;
        Texture2D scoreBoard;
        Texture2D[] char_tex;
        Texture2D[] chara_tex;
        Texture2D char_plus;
        Texture2D[] multi_tex;
        Texture2D[] multifull_tex;
        Texture2D[] balken_tex;
        Texture2D balkensetup;
        Texture2D balkenhintergrund;
        Texture2D whitePoint;

        Texture2D belch;
        Texture2D turbo;
        Texture2D mirror;
        Texture2D brake;
        Texture2D invisible;
        Texture2D hungry;

        Texture2D[,] MenueTex;

        Texture2D[] rescueTex;

        Vector2 leftStickVector;
        Vector2 rightStickVector;

        SoundEffect sound_belch;
        SoundEffect sound_eat;
        SoundEffect sound_poison;
        SoundEffect sound_death;
        SoundEffect sound_invisible;
        SoundEffect sound_slow;
        SoundEffect sound_speed;
        SoundEffect sound_mirror;
        SoundEffect sound_cola;
        SoundEffect sound_yeah;

        SoundEffect behindSE;
        SoundEffectInstance behindSEi;
        /// <summary>
        /// Only creates the graphics manager, sets the content root and registers components; game
        /// state is built later in Initialize.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // Guide queries such as IsTrialMode in InitGame need the gamer services component
            // registered.
            Components.Add(new GamerServicesComponent(this));
        }

        /// <summary>
        /// Resets all session state for the chosen mode, player count and co-op flag, and rebuilds
        /// every slot's body and terrain. Player fields are overwritten in place, so players and
        /// each last_input array must already exist.
        /// </summary>
        public void InitGame(int iGameMode, int iPlayers, bool iCoop)
        {
            leveldata = new LevelStruct[10];
            padup = new int[4];
            GameControls = new GamePadState[4];
            // Starts at the number of defined levels, 8, and is decremented to 7, the highest
            // valid index into leveldata.
            maxlevel = 8;

            maxlevel--;
            GameMode = iGameMode;
            coop = iCoop;
            numberofplayers = iPlayers;

            // Across levels 0 to 7, minwidth narrows from 20 down to 3 while poison rises from 150
            // to 400 and death rises from 10 to 80.
            leveldata[0].setsth = 100;
            leveldata[0].goodie = 500;
            leveldata[0].coke = 60;
            leveldata[0].poison = 150;
            leveldata[0].death = 10;
            leveldata[0].minwidth = 20;
            leveldata[0].levelcount = 3600;
            leveldata[0].usetex = 5;
            // In trial mode level 0 gets 1800 instead of 3600; players[i].levelcount copies this
            // value below, so a trial session starts with the shorter count.
            if (Guide.IsTrialMode)
            {
                leveldata[0].levelcount = 1800;
            }

            leveldata[1].setsth = 100;
            leveldata[1].goodie = 400;
            leveldata[1].coke = 40;
            leveldata[1].poison = 200;
            leveldata[1].death = 40;
            leveldata[1].minwidth = 15;
            leveldata[1].levelcount = 3600;
            leveldata[1].usetex = 2;

            leveldata[2].setsth = 100;
            leveldata[2].goodie = 400;
            leveldata[2].coke = 40;
            leveldata[2].poison = 250;
            leveldata[2].death = 50;
            leveldata[2].minwidth = 10;
            leveldata[2].levelcount = 3600;
            leveldata[2].usetex = 4;

            leveldata[3].setsth = 100;
            leveldata[3].goodie = 400;
            leveldata[3].coke = 40;
            leveldata[3].poison = 250;
            leveldata[3].death = 50;
            leveldata[3].minwidth = 6;
            leveldata[3].levelcount = 3600;
            leveldata[3].usetex = 3;

            leveldata[4].setsth = 100;
            leveldata[4].goodie = 400;
            leveldata[4].coke = 40;
            leveldata[4].poison = 350;
            leveldata[4].death = 60;
            leveldata[4].minwidth = 4;
            leveldata[4].levelcount = 3600;
            leveldata[4].usetex = 5;

            leveldata[5].setsth = 100;
            leveldata[5].goodie = 400;
            leveldata[5].coke = 40;
            leveldata[5].poison = 350;
            leveldata[5].death = 60;
            leveldata[5].minwidth = 3;
            leveldata[5].levelcount = 3600;
            leveldata[5].usetex = 6;

            leveldata[6].setsth = 100;
            leveldata[6].goodie = 400;
            leveldata[6].coke = 40;
            leveldata[6].poison = 350;
            leveldata[6].death = 70;
            leveldata[6].minwidth = 3;
            leveldata[6].levelcount = 3600;
            leveldata[6].usetex = 7;

            leveldata[7].setsth = 100;
            leveldata[7].goodie = 400;
            leveldata[7].coke = 40;
            leveldata[7].poison = 400;
            leveldata[7].death = 80;
            leveldata[7].minwidth = 3;
            leveldata[7].levelcount = 3600;
            leveldata[7].usetex = 8;

            
            MenueScale = new float[6];
            for (int i = 0; i < 6; i++)
            {
                MenueScale[i] = 1.0f;
            }
            cokeangel = 0;
            cokeangel_dir = 1;
            coinangel = 0;
            coin_wahrscheinlichkeit = 10;
            terrain = new Terrain[4];
            playerbody = new PlayerBodyStruct[4];
            rightStickVector = new Vector2(0, 0);
            leftStickVector = new Vector2(0, 0);
            textur_z = new int[4];
            // Every one of the four slots is reset no matter what numberofplayers is.
            for (int i = 0; i <= 3; i++)
            {
                playerbody[i].angel = new float[300];
                playerbody[i].position = new Vector2[300];
                for (int j = 0; j < 300; j++)
                {
                    playerbody[i].angel[j] = 0;
                    playerbody[i].position[j] = new Vector2(screen_x / 2, j * 15);

                }

                // Only GameMode 2 marks the slots alive; Initialize passes -20, so no slot is
                // alive at startup.
                if (GameMode == 2)
                {
                    players[i].player_isAlive = true;
                }
                else
                {
                    players[i].player_isAlive = false;
                }
                players[i].blinken = 0;
                players[i].blinken_count = 0;
                players[i].blinken_countdown = 0;

                players[i].player_position = new Vector2();

                // The condition reduces to !coop || i == 0, so without co-op every slot gets 0,
                // and in co-op only slot 0 gets 0 while slots 1 to 3 get 50.
                if ((!coop || (coop && i == 0)))
                    players[i].player_spriteposition = 0;
                else
                    players[i].player_spriteposition = 50;

                players[i].player_spriteposition_y = 150;
                players[i].player_angel = 0;
                players[i].player_direction = new Vector2(0, -1f);
                players[i].player_speed = 8f;
                // usetex and levelcount come from level 0, so every session starts at the first
                // level regardless of where earlier play stopped.
                players[i].usetex = leveldata[0].usetex;
                players[i].floadto = 0;
                players[i].floadto_alpha = 0;
                players[i].level = 0;
                players[i].player_grow = 0;
                players[i].player_shrink = 0;
                players[i].levelcount = leveldata[0].levelcount;
                players[i].levelabsolut = 0;


                players[i].score = 0;
                players[i].multi = 0;
                players[i].multicount = 100;

                players[i].bildticker = 0;
                players[i].speedinc = 1;
                players[i].brake = 50;
                players[i].incbrake = 0;
                players[i].belch = 50;
                players[i].incbelch = 0;

                players[i].brakenow = false;

                players[i].belchpos = new Vector2(-1, -1);
                players[i].belchfaktor = 0;
                players[i].speedmode = 0;
                players[i].mirrormode = 0;
                players[i].slowmode = 0;
                players[i].invisible = 0;
                players[i].invisible_count = 0;
                players[i].score_alpha = 0;

                players[i].scorestring = "0";


                players[i].explosion_count = 0;

                players[i].input_blink = 0;
                players[i].input_blinkcount = 0;
                // A fresh buffer is filled from last_input, so each reset starts name entry with
                // the previously stored letters, 'AAA' after Initialize.
                players[i].input_name = new char[3];
                players[i].input_name[0] = players[i].last_input[0];
                players[i].input_name[1] = players[i].last_input[1];
                players[i].input_name[2] = players[i].last_input[2];

                players[i].input_need = false;
                players[i].input_place = 0;
                players[i].input_pos = 0;
                players[i].input_score = 0;


                // All three grids are new 32 by 24 arrays, so every cell starts at 0 and the loop
                // below sets only columns 10 to 25.
                terrain[i].feld = new int[32, 24];
                terrain[i].feld_typ = new int[32, 24];
                terrain[i].goodie = new int[32, 24];

                for (int j = 10; j <= 25; j++)
                {
                    for (int k = 0; k <= 23; k++)
                    {
                        terrain[i].feld[j, k] = leveldata[0].usetex;
                        terrain[i].goodie[j, k] = 0;

                        // The band's left edge, column 10, gets type 2, its right edge, column 25,
                        // gets type 3, and the columns between get type 1.
                        if (j == 10)
                        {
                            terrain[i].feld_typ[j, k] = 2;
                        }
                        else if (j == 25)
                        {
                            terrain[i].feld_typ[j, k] = 3;
                        }
                        else
                        {
                            terrain[i].feld_typ[j, k] = 1;
                        }
                    }
                }
                // Holds 24 entries, all zero after allocation.
                terrain[i].textur_nr = new int[24];
                textur_z[i] = 0;

            }
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Allocates the four player records and their name buffers before InitGame, which
            // reads last_input when it builds input_name.
            players = new PlayerData[4];
            for (int i = 0; i < 4; i++)
                {
                    players[i].last_input = new char[3];
                    players[i].last_input[0] = 'A';
                    players[i].last_input[1] = 'A';
                    players[i].last_input[2] = 'A';
                }
            // With mode -20, one player and no co-op, all slots end up not alive and at sprite
            // position 0.
            InitGame(-20, 1, false);

            // Sets the stored name back to 'AAA' and gives each slot its own controller index;
            // every slot starts marked not connected.
            for (int i = 0; i < 4; i++)
            {
                players[i].last_input[0] = 'A';
                players[i].last_input[1] = 'A';
                players[i].last_input[2] = 'A';
                players[i].Controller_Nr = i;
                players[i].Connected = false;
            }
            // In XNA, base.Initialize also runs LoadContent, so content assigned there is in place
            // before playback starts on the next line.
            base.Initialize();
            MediaPlayer.Play(bgSong);
        }
    }
}
