using System;

[Serializable]
public enum TransitionType
{
    /// <summary>
    /// Implicit values run Left=0 through Down=3, so reordering changes their numbers.
    /// </summary>
    Left,
    Right,
    Up,
    Down
}

[Serializable]
public enum ZoomType
{
    Grow,
    Shrink
}
