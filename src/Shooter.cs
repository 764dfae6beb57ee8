namespace SydaTia.Game
{
    /// <summary>
    /// The main shooter's state the panels read and set: its shots left and whether a panel pauses it.
    /// </summary>
    public class Shooter
    {
        public bool IsUIStop;
        public int LastCount;
    }
}
