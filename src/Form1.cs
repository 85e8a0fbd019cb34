namespace Prueba_Proyecto2
{
    using System;
    using System.Windows.Forms;

    internal class Form1 : Form
    {
        internal TextBox txtUsuario = new TextBox();
        internal TextBox txtContraseña = new TextBox { UseSystemPasswordChar = true };
        internal TextBox txtNivel = new TextBox();
        internal Button btnIngresar = new Button { Text = "Ingresar" };

        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "Ingresar al sistema";
            var tabla = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            tabla.Controls.AddRange(new Control[]
            {
                new Label { Text = "Usuario" }, txtUsuario,
                new Label { Text = "Contraseña" }, txtContraseña,
                new Label { Text = "Nivel (A ó U)" }, txtNivel,
                btnIngresar
            });
            Controls.Add(tabla);
            btnIngresar.Click += btnIngresar_Click;
        }

        private void btnIngresar_Click(object sender, EventArgs e)
        {
            // nivel checks all three fields. "A" opens Administrador, "U" opens Catalogo, and a
            // wrong password opens neither.
            new Conexion().nivel(txtUsuario.Text, txtContraseña.Text, txtNivel.Text);
        }
    }
}
