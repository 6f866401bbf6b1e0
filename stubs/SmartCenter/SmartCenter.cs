// Stand-in for the shell's SmartCenter connection class, which cannot be had here. The program
// only creates and holds it (Window1.TheSmartCenter); none of its members are called, so it has none.
namespace SmartCenter
{
    public class SmartCenter
    {
    }
}
