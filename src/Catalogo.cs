namespace Prueba_Proyecto2
{
    using System;
    using System.Windows.Forms;

    internal class Catalogo : Form
    {
        private Departamento departamento = new Departamento();
        internal ComboBox cbProductos = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        internal ComboBox cbProductosD = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        internal TextBox txtNombre = new TextBox { ReadOnly = true };
        internal TextBox txtPrecio = new TextBox { ReadOnly = true };
        internal ComboBox cbCantidad = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 100 };
        internal TextBox txtTotal = new TextBox { ReadOnly = true };
        internal Button btnComprar = new Button { Text = "Comprar" };
        internal Button btnDevolver = new Button { Text = "Devolver" };
        internal PictureBox pbElec = new PictureBox { Width = 100, Height = 100, SizeMode = PictureBoxSizeMode.Zoom };

        public Catalogo()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "Catálogo";
            ClientSize = new System.Drawing.Size(280, 320);
            var tabla = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill };
            tabla.Controls.AddRange(new Control[]
            {
                new Label { Text = "Departamento 2" }, cbProductos, new Label { Text = "Departamento 3" }, cbProductosD,
                new Label { Text = "Producto" }, txtNombre, new Label { Text = "Precio" }, txtPrecio,
                new Label { Text = "Cantidad" }, cbCantidad, new Label { Text = "Total" }, txtTotal,
                btnComprar, btnDevolver, pbElec
            });
            Controls.Add(tabla);
            departamento.ComboProductos(cbProductos);
            departamento.ComboProductosD(cbProductosD);
            departamento.ComboCantidad(cbCantidad);
            cbProductos.SelectedIndexChanged += cbProducto_SelectedIndexChanged;
            cbProductosD.SelectedIndexChanged += cbProducto_SelectedIndexChanged;
            cbCantidad.SelectedIndexChanged += cbCantidad_SelectedIndexChanged;
            btnComprar.Click += btnComprar_Click;
            btnDevolver.Click += btnDevolver_Click;
        }

        /// <summary>
        /// Shared by both product lists. Index 0 is the "--Seleccione producto--" placeholder, so
        /// it loads nothing.
        /// </summary>
        private void cbProducto_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbProducto = (ComboBox)sender;
            if (cbProducto.SelectedIndex > 0)
                departamento.captar_info(cbProducto.Text, txtNombre, pbElec, txtPrecio, txtTotal);
        }

        /// <summary>
        /// Until a product sets the price, Convert.ToInt32("") would throw. Example: a quantity of
        /// 3 at 6500 gives 19500.
        /// </summary>
        private void cbCantidad_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (txtPrecio.Text != "")
                txtTotal.Text = departamento.MostrarTotal(Convert.ToInt32(cbCantidad.Text),
                    Convert.ToInt32(txtPrecio.Text)).ToString();
        }

        private void btnComprar_Click(object sender, EventArgs e)
        {
            // An empty total means no product and quantity were chosen, so nothing is written.
            if (txtTotal.Text == "")
            {
                MessageBox.Show("Elige un producto y una cantidad");
                return;
            }
            // The sale row is written before the stock drops. Existencia is read when
            // DescontarStock is called, so buying 2 from a stock of 10 leaves 8.
            departamento.GenerarId_Venta_Usu();
            departamento.InsertarVenta(departamento.GenerarId_Venta(), txtNombre.Text, cbCantidad.Text, txtTotal.Text);
            departamento.DescontarStock(txtNombre.Text, cbCantidad.Text, departamento.Existencia(txtNombre.Text));
        }

        private void btnDevolver_Click(object sender, EventArgs e)
        {
            if (cbCantidad.Text == "")
            {
                MessageBox.Show("Elige un producto y una cantidad");
                return;
            }
            // Only the stock changes here. No sale row is removed.
            departamento.AumentarStock(txtNombre.Text, cbCantidad.Text, departamento.Existencia(txtNombre.Text));
        }
    }
}
