using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceWorm2
{
    /// <summary>
    /// 
    /// Stoert die Textur fuer das terrain so wie Variablen, wie viele es davon gibt, ob schon akkuier oder nicht und die farbe
    /// </summary>
    public struct TexturContainer
    {
        /// <summary>
        /// Also the loop bound when LoadContent fills TerrainTexture, so it must not exceed that
        /// array's length. Every type sets 4. Game1 keeps these in TerrainTexturInfo, indexed by
        /// terrain type 1 to 7. Slot 0 is never filled, so its arrays stay null.
        /// </summary>
        public int NumberOfTex;                     //wie viele werden schon benutzt?
        public bool inLane;                         //am Rand schon im Array
        public Texture2D[] TerrainTexture;
        /// <summary>
        /// Allocated with 6 slots, but LoadContent fills only indices 0 to 4.
        /// </summary>
        public Texture2D[] leftCornerTexture;
        /// <summary>
        /// Six goodie textures per type. Poison and death hold one texture each.
        /// </summary>
        public Texture2D[] goodieTexture;
        public Texture2D[] poisonTexture;
        public Texture2D[] deathTexture;
    }


    /// <summary>
    /// Wraps one colour array so it can be an element of the [2,10] grid leftCornerTextureColorMap
    /// in Game1.
    /// </summary>
    public struct leftCornerTextureColorMapStruct
    {
        public Color[] colorMap;
    }

    /// <summary>
    /// Hier muss auch in den aufzunehmenden Datentyp die Textur stecken
    /// </summary>
    public struct Terrain
    {
        public int[,] feld;                         //genaues geometrisches Abbilde des terrains im Speicher
        public int[,] feld_typ;                     //Feldtyp des Terrains Feldgeometrisches abbildes
        public int[] textur_nr;                     //Textur fuer jeden Typ zugeordnet
        public int kindOfTerrain;
        public int[,] goodie;                       //Speicher fuer goodies oder schlechtes
    }


    /// <summary>
    /// Ein array fuer die Koerperteile und ein Array fuer die Winkel der Koerperteile
    /// </summary>
    public struct PlayerBodyStruct
    {
        /// <summary>
        /// position and angel are parallel: index i of both describes the same body part, so they
        /// must always be resized together.
        /// </summary>
        public Vector2[] position;
        public float[] angel;
    }

    /// <summary>
    /// hier stecken alle Informationen, die den einzelen Wurm kennzeichnen
    /// </summary>
    public struct PlayerData
    {
        //Position und aussehen
        public Vector2 player_position;             // position
        public float player_spriteposition;         // ofset
        public float player_spriteposition_y;       // noch ein ofset
        public bool player_isAlive;                 // tod oder lebendig
        public float player_angel;
        //fortbewegung
        public Vector2 player_direction;            // richtung in die gekrochen wird
        public float player_speed;                  // geschwindigkeit

        //level/goodies
        public int usetex;                          // Nummer der Textur des terrains die benutzt wird
        public int floadto;                         // da wo das das spiel hinfloaded
        public float floadto_alpha;                 // fuer den tex schon, wenn eingeloggt
        public int level;
        public float player_grow;                   // prozentual doppelt so lnag
        public float player_shrink;                 // prozentual halb so lang
        public int levelcount;                      // fuer jeden neuen level bester wurm feststelleng in diesem level
        public int levelabsolut;                    // bester level aller zeiten
        public int score;
        public int multi;
        public float multicount;                    // solange gilt der score multiplilkator
        //Bewegungsmodi
        public float brake;                       // bremse
        public bool brakenow;
        public float incbrake;                      // anzahl vom bremsen
        public float belch;                         // das rausspucken
        public float incbelch;                        // anzahl vom rausspucken
        public Vector2 belch_direktion;             //Richtung
        public float belch_angel;                   // Winkel richtung, wohin gespit wird
        /// <summary>
        /// An X of -1 means no spit is in flight, and Draw then skips DrawBelch for this worm.
        /// </summary>
        public Vector2 belchpos;                    // Position des Spites
        public float belchfaktor;                   // hoeher ist wuerdevoller
        //goodie schnitttest
        public int bildticker;                      // Bildwechsel am Anfakg des Levels
        public float speedinc;
        public float speedmode;                     // Geschwindigkeit erhoehen
        public float mirrormode;
        public float slowmode;
        public float invisible;
        public float invisible_count;
        public string scorestring;
        /// <summary>
        /// While positive, the plus-score popup is shown instead of the hungry hint.
        /// </summary>
        public float score_alpha;
        public int Controller_Nr;                   // welche Controllernummer?
        public bool Connected;                      // Verbunden?
        public int blinken;                         // flasht durch aplha ver und entzug den Wurm fuer wait
        public int blinken_count;                   // Ticker, Anzahl Blinkvorgaenge
        public int blinken_countdown;
        /// <summary>
        /// While positive, a dead worm is still drawn so its explosion can play out.
        /// </summary>
        public float explosion_count;               // wenn auf Giftottor
        /// <summary>
        /// 
        /// menu 
        /// </summary>
        public bool input_need;
        /// <summary>
        /// input_need, read in GameMode -5, decides whether DrawInputHS runs for this worm.
        /// </summary>
        public int input_place;
        public int input_score;
        public int input_pos;
        public char[] input_name;
        public int input_blink;
        public int input_blinkcount;
        public char[] last_input;                   // der letzte Input, was der Wurm nimmer machen darf
    }


    /// <summary>
    /// Eine Highscore-Liste, so wie sie als XML auf dem Speichergeraet steht (hs1.lst, hs2.lst)
    /// </summary>
    public struct HighScoreData
    {
        /// <summary>
        /// The three arrays are parallel: one list entry i is PlayerName[i], Score[i] and Level[i].
        /// </summary>
        public string[] PlayerName;
        public int[] Score;
        public int[] Level;

        /// <summary>
        /// A count of 0 gives three empty arrays, and a negative count throws OverflowException.
        /// default(HighScoreData) leaves all three arrays null.
        /// </summary>
        public HighScoreData(int count)
        {
            PlayerName = new string[count];
            Score = new int[count];
            Level = new int[count];
        }
    }




}
