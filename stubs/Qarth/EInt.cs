// Replacement for the Qarth framework's EInt, written from the game's calls.
namespace Qarth
{
    /// <summary>An int as the tables store it, converting to and from int.</summary>
    public struct EInt
    {
        private int m_Value;

        public static implicit operator EInt(int value)
        {
            return new EInt { m_Value = value };
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }
    }
}
