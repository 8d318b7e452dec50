/*
 * Character generation options: gender, race, skin colour, head covering, and yes/no toggles for
 * elements and facial hair.
 */
using UnityEngine;

namespace PsychoticLab
{
    public enum Gender { Male, Female }
    public enum Elements { Yes, No }
    public enum FacialHair { Yes, No }
    public enum Race { Human, Elf }
    public enum SkinColor { White, Brown, Black, Elf }
    public enum HeadCovering { HeadCoverings_Base_Hair, HeadCoverings_No_FacialHair, HeadCoverings_No_Hair }
}
