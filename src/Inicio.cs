namespace Prueba_Proyecto2
{
    using System;
    using System.Windows.Forms;

    internal class Inicio : Form
    {
        // Drive letter whose root holds ProyectoFinal; Conexion and Departamento read it when created.
        public static string unidad;

        internal TextBox txtUnidad = new TextBox { Text = "C" };
        internal TextBox txtUsuario = new TextBox();
        internal TextBox txtContraseña = new TextBox { UseSystemPasswordChar = true };
        internal TextBox txtConfirmar = new TextBox { UseSystemPasswordChar = true };
        internal Button btnRegistrarse = new Button { Text = "Registrarse" };
        internal Button btnIngresar = new Button { Text = "Ingresar" };

        public Inicio()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "Inicio";
            var tabla = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            tabla.Controls.AddRange(new Control[]
            {
                new Label { Text = "Unidad" }, txtUnidad,
                new Label { Text = "Usuario" }, txtUsuario,
                new Label { Text = "Contraseña" }, txtContraseña,
                new Label { Text = "Confirmar contraseña", AutoSize = true }, txtConfirmar,
                btnRegistrarse, btnIngresar
            });
            Controls.Add(tabla);
            btnRegistrarse.Click += btnRegistrarse_Click;
            btnIngresar.Click += btnIngresar_Click;
        }

        private void btnRegistrarse_Click(object sender, EventArgs e)
        {
            // Must be set before the new Conexion is created, because Conexion reads the drive
            // when it is built.
            unidad = txtUnidad.Text;
            // Refuses mismatched passwords and taken names. On success it opens a Form1 login.
            new Conexion().Insertar_Usuarios(txtUsuario.Text, txtContraseña.Text, txtConfirmar.Text);
        }

        private void btnIngresar_Click(object sender, EventArgs e)
        {
            unidad = txtUnidad.Text;
            // Form1 creates its Conexion only on login, so setting unidad first is enough.
            new Form1().Show();
        }
    }
}
