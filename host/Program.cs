// The start: plays the Unity player's part (scene builders, frames, typed input). Filled by the later issues.
namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
