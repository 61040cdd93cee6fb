// Stand-in for the third-party anti-cheat asset: ProtectedInt32 holds a plain int here, and
// the Prefs namespace is declared empty because PlayerStats only names it in a using.
namespace OPS.AntiCheat.Field
{
    public struct ProtectedInt32
    {
        private int value;

        public static implicit operator ProtectedInt32(int value) { return new ProtectedInt32 { value = value }; }

        public static implicit operator int(ProtectedInt32 protectedValue) { return protectedValue.value; }

        public override string ToString() { return value.ToString(); }
    }
}

namespace OPS.AntiCheat.Prefs
{
}
