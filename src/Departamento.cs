/*
 * Supports the sales screens. It lists products by department, shows a product's price and
 * picture, changes stock and records sale lines in venta_usuario. Stock changes follow a
 * read-then-write order: Existencia reads the current amount, and the caller passes it to
 * DescontarStock or AumentarStock, which write the new value. The static id_venta and id_venta_usu
 * are set by the GenerarId methods and read by InsertarVenta, so a generator must run before a
 * sale is inserted.
 */
namespace Prueba_Proyecto2
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Windows.Forms;

    internal class Departamento
    {
        /// <summary>
        /// Set by captar_info from column 0 of the last matching product.
        /// </summary>
        public int id_producto;
        private OleDbConnection con;
        private DataTable dt;
        /// <summary>
        /// Static, so every instance shares the current sale ids.
        /// </summary>
        public static int id_venta;
        public static int id_venta_usu;
        private OleDbDataAdapter da;

        private string unidad = Inicio.unidad;

        /// <summary>
        /// The total is quantity times price: 3 × 150 = 450.
        /// </summary>
        public int MostrarTotal(int cantidad, int precio)
        {
            int num = 0;
            return (cantidad*precio);
        }

        /// <summary>
        /// Reads stock from column 3 of the last matching row. It returns 0 when the product is
        /// missing, which cannot be told apart from real zero stock.
        /// </summary>
        public int Existencia(string producto)
        {
            int num = 0;
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "SELECT * FROM productos WHERE nombre=?";
            command.Parameters.AddWithValue("@nombre", producto);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                num = Convert.ToInt32(reader.GetValue(3));
            }
            command.Connection.Close();
            return num;
        }

        /// <summary>
        /// The new stock is existencia minus the quantity: 10 and "3 " give 7. Convert.ToInt32
        /// accepts the trailing space that ComboCantidad adds.
        /// </summary>
        public void DescontarStock(string producto, string cantidad, int existencia)
        {
            int num = 0;
            num = existencia - Convert.ToInt32(cantidad);
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            // The new amount is written as a quoted literal. "Producto Agregado" appears only when
            // exactly one row changes, so a name shared by several rows shows "Error" even though
            // those rows were updated.
            command.CommandText = "UPDATE productos SET existencia='" + num + "' WHERE nombre=?";
            command.Parameters.AddWithValue("@nombre", producto);
            if (command.ExecuteNonQuery() == 1)
            {
                MessageBox.Show("Producto Agregado");
            }
            else
            {
                MessageBox.Show("Error");
            }
            command.Connection.Close();
        }

        /// <summary>
        /// Adds the quantity back: 7 and "3" give 10. Success is silent, and only a row count other
        /// than 1 shows a message.
        /// </summary>
        public void AumentarStock(string producto, string cantidad, int existencia)
        {
            int num = 0;
            num = existencia + Convert.ToInt32(cantidad);
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "UPDATE productos SET existencia='" + num + "' WHERE nombre=?";
            command.Parameters.AddWithValue("@nombre", producto);
            if (command.ExecuteNonQuery() == 1)
            {
            }
            else
            {
                MessageBox.Show("Error");
            }
            command.Connection.Close();
        }

        /// <summary>
        /// Lists products from department 2. Items are appended without clearing first, so a second
        /// call adds a second copy of each name and placeholder.
        /// </summary>
        public void ComboProductos(ComboBox cbProducto)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "SELECT nombre FROM productos WHERE id_departamento=2";
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                cbProducto.Items.Add(reader[0].ToString());
            }
            command.Connection.Close();
            cbProducto.Items.Insert(0, "--Seleccione producto--");
            cbProducto.SelectedIndex = 0;
        }

        /// <summary>
        /// Works like ComboProductos but for department 3.
        /// </summary>
        public void ComboProductosD(ComboBox cbProducto)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "SELECT nombre FROM productos WHERE id_departamento=3";
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                cbProducto.Items.Add(reader[0].ToString());
            }
            command.Connection.Close();
            cbProducto.Items.Insert(0, "--Seleccione producto--");
            cbProducto.SelectedIndex = 0;
        }

        /// <summary>
        /// Offers quantities 0 to 5. Every value except "0" has a trailing space, which still
        /// parses as an integer.
        /// </summary>
        public void ComboCantidad(ComboBox cbCantidad)
        {
            cbCantidad.Items.Insert(0, "0");
            cbCantidad.Items.Insert(1, "1 ");
            cbCantidad.Items.Insert(2, "2 ");
            cbCantidad.Items.Insert(3, "3 ");
            cbCantidad.Items.Insert(4, "4 ");
            cbCantidad.Items.Insert(5, "5 ");
        }

        /// <summary>
        /// Fills the name, price and picture from the last matching row. Column 5 is the image file
        /// name, so "tv.jpg" on drive "C" loads "C:/ProyectoFinal/img/img/tv.jpg". The total box is
        /// cleared so it must be worked out again.
        /// </summary>
        public void captar_info(string nombre, TextBox txtNombre, PictureBox pbElec, TextBox txtPrecio, TextBox txtTotal)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "SELECT * FROM productos WHERE nombre=?";
            command.Parameters.AddWithValue("@nombre", nombre);
            OleDbDataReader reader = command.ExecuteReader();
            string str = "";
            int num = 0;
            string str2 = "";
            while (reader.Read())
            {
                id_producto = Convert.ToInt32(reader.GetValue(0));
                str2 = Convert.ToString(reader.GetValue(1));
                num = Convert.ToInt32(reader.GetValue(2));
                str = Convert.ToString(reader.GetValue(5));
            }
            command.Connection.Close();
            txtNombre.Text = str2;
            Image anterior = pbElec.Image;
            pbElec.Image = Image.FromFile(unidad + ":/ProyectoFinal/img/img/" + str);
            if (anterior != null) anterior.Dispose();
            txtPrecio.Text = Convert.ToString(num);
            txtTotal.Text = "";
        }

        /// <summary>
        /// Uses the static sale ids rather than id_ve. The quantity and total must parse as
        /// integers.
        /// </summary>
        public void InsertarVenta(int id_ve, string producto_nombre, string cantidad, string total)
        {
            DateTime now = DateTime.Now;
            int num = Convert.ToInt32(cantidad);
            int num2 = Convert.ToInt32(total);
            OleDbCommand command = new OleDbCommand();
            command.Connection = Conexion.conectar(unidad);
            command.CommandText = "INSERT INTO venta_usuario(Id_venta,id_venta_user,producto,cantidad,total,fecha) VALUES (" + id_venta +
                "," + id_venta_usu + ",?," + num + "," + num2 + ",'" + now + "')";
            command.Parameters.AddWithValue("@producto", producto_nombre);
            // The row count is not acted on, so a failed insert is not reported here.
            if (command.ExecuteNonQuery() == 1)
            {
            }
            else
            {
            }
            command.Connection.Close();
        }

        public int GenerarId_Venta()
        {
            // Next(1, 1000) excludes its upper bound, so the id falls between 1 and 999.
            Random random = new Random();
            id_venta = random.Next(1, 1000);
            return id_venta;
        }

        public void GenerarId_Venta_Usu()
        {
            Random random = new Random();
            // Uses the same 1 to 999 range as GenerarId_Venta, but stores the value only in the
            // static field and returns nothing.
            id_venta_usu = random.Next(1, 1000);
        }
    }
}
