// Stand-in for the game API's Java class: removePage prints that the page is removed.
using System;

namespace com.page.biz
{
    public static class GameApi
    {
        public static void removePage()
        {
            Console.WriteLine("[game API] page removed");
        }
    }
}
