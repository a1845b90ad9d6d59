// Stands in for SpriteManager 2's UVAnimation: one animation of a sprite, its frames played at a rate a number of times.
public class UVAnimation
{
    /// <summary>What the sprite does when the animation has played its cycles.</summary>
    public enum ANIM_END_ACTION { Do_Nothing, Revert_To_Static, Play_Default_Anim, Hide, Deactivate, Destroy }

    public string name;
    public int frameCount = 1;
    /// <summary>Frames a second.</summary>
    public float framerate = 15f;
    /// <summary>Times it plays again after the first; -1 loops for ever.</summary>
    public int loopCycles;
    public ANIM_END_ACTION onAnimEnd = ANIM_END_ACTION.Do_Nothing;
}
