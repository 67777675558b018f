using System;
using System.Windows.Forms;

namespace TestCliNuget
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new TestCliNuget());
        }
    }
}
