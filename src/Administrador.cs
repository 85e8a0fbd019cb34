namespace Prueba_Proyecto2
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Admin form for adding, searching, editing and deleting users, and for looking up a product
    /// by name.
    /// </summary>
    internal class Administrador : Form
    {
        private Conexion conexion = new Conexion();
        internal TextBox txtId = new TextBox();
        internal TextBox txtUsuario = new TextBox();
        internal TextBox txtContraseña = new TextBox();
        internal ComboBox cbNivel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        internal Button btnAgregar = new Button { Text = "Agregar" };
        internal TextBox txtBuscar = new TextBox();
        internal DataGridView dgvUsuarios = new DataGridView { Width = 420, Height = 230, ReadOnly = true };
        internal ComboBox cbEditar = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        /// <summary>
        /// Read-only, so its text comes only from choosing a user in cbEditar. The Modificar and
        /// Eliminar guards rely on that.
        /// </summary>
        internal TextBox txtIdEditar = new TextBox { ReadOnly = true };
        internal TextBox txtUsuarioEditar = new TextBox();
        internal TextBox txtContraseñaEditar = new TextBox();
        internal TextBox txtNivelEditar = new TextBox();
        internal Button btnModificar = new Button { Text = "Modificar" };
        internal Button btnEliminar = new Button { Text = "Eliminar" };
        internal TextBox txtProducto = new TextBox();
        internal Button btnBuscarProducto = new Button { Text = "Buscar" };
        internal TextBox txtIdProducto = new TextBox { ReadOnly = true };
        internal TextBox txtPrecio = new TextBox { ReadOnly = true };
        internal TextBox txtExistencia = new TextBox { ReadOnly = true };
        internal TextBox txtFoto = new TextBox { ReadOnly = true };
        internal Button btnExaminar = new Button { Text = "Examinar" };
        internal PictureBox pbFoto = new PictureBox { Width = 100, Height = 100, SizeMode = PictureBoxSizeMode.Zoom };

        public Administrador()
        {
            InitializeComponent();
            // Levels are loaded before LlenarUsuarios runs. The tests expect the placeholder
            // first, then "A" and "U".
            conexion.seleccionarN(cbNivel);
            LlenarUsuarios();
        }

        private void InitializeComponent()
        {
            Text = "Administrador";
            ClientSize = new System.Drawing.Size(940, 620);
            var grupos = new FlowLayoutPanel { Dock = DockStyle.Fill };
            grupos.Controls.AddRange(new Control[]
            {
                Grupo("Agregar usuario", 230, new Label { Text = "Id" }, txtId, new Label { Text = "Usuario" }, txtUsuario,
                    new Label { Text = "Contraseña" }, txtContraseña, new Label { Text = "Nivel" }, cbNivel, btnAgregar),
                Grupo("Buscar usuario", 440, new Label { Text = "Usuario" }, txtBuscar, dgvUsuarios),
                Grupo("Editar usuario", 230, new Label { Text = "Usuario" }, cbEditar, new Label { Text = "Id" }, txtIdEditar,
                    new Label { Text = "Usuario" }, txtUsuarioEditar, new Label { Text = "Contraseña" }, txtContraseñaEditar,
                    new Label { Text = "Nivel" }, txtNivelEditar, btnModificar, btnEliminar),
                Grupo("Producto", 230, new Label { Text = "Nombre" }, txtProducto, btnBuscarProducto, new Label(),
                    new Label { Text = "Id" }, txtIdProducto, new Label { Text = "Precio" }, txtPrecio,
                    new Label { Text = "Existencia" }, txtExistencia, new Label { Text = "Foto" }, txtFoto, btnExaminar, pbFoto)
            });
            Controls.Add(grupos);
            btnAgregar.Click += btnAgregar_Click;
            txtBuscar.TextChanged += (s, e) => conexion.InfoUsuario(dgvUsuarios, txtBuscar.Text);
            cbEditar.SelectedIndexChanged += (s, e) =>
                conexion.ComboMostrarUser(cbEditar, txtIdEditar, txtUsuarioEditar, txtContraseñaEditar, txtNivelEditar);
            btnModificar.Click += btnModificar_Click;
            btnEliminar.Click += btnEliminar_Click;
            btnBuscarProducto.Click += btnBuscarProducto_Click;
            btnExaminar.Click += (s, e) => conexion.ExaminarFotoAgregar(txtFoto, pbFoto);
        }

        // A label and its field share a line: each group is as wide as two of them, or as its grid.
        private static GroupBox Grupo(string titulo, int ancho, params Control[] controles)
        {
            var lineas = new FlowLayoutPanel { Dock = DockStyle.Fill };
            lineas.Controls.AddRange(controles);
            var grupo = new GroupBox { Text = titulo, Width = ancho, Height = 300 };
            grupo.Controls.Add(lineas);
            return grupo;
        }

        /// <summary>
        /// Runs after every add, edit or delete, whether it succeeded or not, so the next id, the
        /// edit list and the grid match the table. Example: after id 1001 is added, txtId shows
        /// 1002.
        /// </summary>
        private void LlenarUsuarios()
        {
            txtId.Text = Conexion.GenerarId().ToString();
            conexion.seleccionUsuarioEditar(cbEditar);
            conexion.InfoUsuario(dgvUsuarios, txtBuscar.Text);
        }

        private void btnAgregar_Click(object sender, EventArgs e)
        {
            int agregados = conexion.InsertarAdmin_User(Convert.ToInt32(txtId.Text), txtUsuario.Text, txtContraseña.Text,
                cbNivel.Text);
            // A result of 0 rows means the insert was refused, as happens when the name is already
            // taken.
            MessageBox.Show(agregados > 0 ? "Usuario agregado" : "No se agregó el usuario");
            LlenarUsuarios();
        }

        private void btnModificar_Click(object sender, EventArgs e)
        {
            // Convert.ToInt32 throws FormatException on "", so an empty id has to stop here.
            if (txtIdEditar.Text == "")
            {
                MessageBox.Show("Elige un usuario");
                return;
            }
            int modificados = conexion.Modificar_usu(Convert.ToInt32(txtIdEditar.Text), txtUsuarioEditar.Text,
                txtContraseñaEditar.Text, txtNivelEditar.Text);
            MessageBox.Show(modificados > 0 ? "Usuario modificado" : "No se modificó el usuario");
            LlenarUsuarios();
        }

        private void btnEliminar_Click(object sender, EventArgs e)
        {
            if (txtIdEditar.Text == "")
            {
                MessageBox.Show("Elige un usuario");
                return;
            }
            int eliminados = conexion.Eliminar_usuario(Convert.ToInt32(txtIdEditar.Text));
            MessageBox.Show(eliminados > 0 ? "Usuario eliminado" : "No se eliminó el usuario");
            LlenarUsuarios();
        }

        private void btnBuscarProducto_Click(object sender, EventArgs e)
        {
            string[] producto = conexion.captar_info_producto(txtProducto.Text);
            // null means no product has that name. Otherwise index 0 is the id, 1 the price and 2
            // the stock.
            if (producto == null)
            {
                MessageBox.Show("El producto no existe");
                return;
            }
            txtIdProducto.Text = producto[0];
            txtPrecio.Text = producto[1];
            txtExistencia.Text = producto[2];
        }
    }
}
