namespace ProductiveClip
{
    /// <summary>
    /// Created by Form1_Load and not used further; ClipRing holds the text clips.
    /// </summary>
    class TextClipRing
    {
    }
}
