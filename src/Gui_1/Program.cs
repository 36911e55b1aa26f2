using System;

namespace Gui_1
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
        }
    }
}
