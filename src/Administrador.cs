namespace Prueba_Proyecto2
{
    using System.Windows.Forms;

    internal class Administrador : Form
    {
    }
}
