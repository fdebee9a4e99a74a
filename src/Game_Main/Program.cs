/*
 * Entry point: creates one Game and hands control to its Run method.
 */
using Game_Data;

namespace Game_Main
{
    class Program
    {
        static void Main(string[] args)
        {
            Game game = new Game();

            game.Run();
        }
    }
}
