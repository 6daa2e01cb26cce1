// Replacement of the free-kick kit's SOUND_NAME: the names of the kit's sound effects.
public enum SOUND_NAME
{
    Ball_Hit_Bar
}
