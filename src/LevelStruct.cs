/*
 * Plain value type holding eight integer fields; assigning it copies every field.
 */
using Microsoft.Xna.Framework;

namespace SpaceWorm2
{
    public struct LevelStruct
    {
        public int setsth;
        public int goodie;
        public int coke;
        public int poison;
        public int death;
        public int minwidth;
        public int levelcount;
        public int usetex;
    }
}
