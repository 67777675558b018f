using System;
using System.Windows.Forms;

namespace TestClient
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
