using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The first-run guide over a button; GuideShowControl closes it when that button is tapped.
    /// </summary>
    public class MyGuidePanel : AbstractPanel
    {
    }
}
