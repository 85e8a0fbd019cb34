/*
 * Manages user accounts and lookup lists in an Access database reached through OLE DB, and loads
 * the results into WinForms controls. Each method opens its own connection with conectar, using
 * the drive letter held in almacen or Inicio.unidad, runs one command, and then closes that
 * connection. A successful login in nivel writes the matched user and password into the static
 * usuario and contraseña fields, where other code can read them. Registration and admin inserts
 * first look up the name, and only insert when no row matches. Editing runs
 * seleccionUsuarioEditar, then ComboMostrarUser, which calls captar_info, then Modificar_usu or
 * Eliminar_usuario by id.
 */
namespace Prueba_Proyecto2
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Windows.Forms;

    internal class Conexion
    {
        /// <summary>
        /// Copied from Inicio.unidad when the instance is built, so a later change to Inicio.unidad
        /// does not reach this instance.
        /// </summary>
        private string almacen = Inicio.unidad;
        /// <summary>
        /// Holds the adapter and table from the last InfoUsuario call, and the grid stays bound to
        /// that table until the next search.
        /// </summary>
        private DataTable dt;
        private OleDbDataAdapter da;
        private int gen_id = 0;
        /// <summary>
        /// One dialog instance is reused by every ExaminarFotoAgregar call on this object.
        /// </summary>
        private OpenFileDialog opf = new OpenFileDialog();
        /// <summary>
        /// Set only when nivel reads a matching row, so after a failed lookup it keeps the value
        /// from an earlier success.
        /// </summary>
        public static string usuario = "";
        public static string contraseña = "";

        /// <summary>
        /// Builds the path from a drive letter: "C" gives "C:/ProyectoFinal/venta.mdb". The
        /// connection comes back already open, and the caller must close it.
        /// </summary>
        public static OleDbConnection conectar(string almacenamiento)
        {
            OleDbConnection connection;
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + almacenamiento +
                                      ":/ProyectoFinal/venta.mdb";
            connection = new OleDbConnection(connectionString);
            connection.Open();
            return connection;
        }

        public void desconectar(OleDbConnection conn)
        {
            conn.Close();
        }

        /// <summary>
        /// Returns the level read from the first matching row, or "" when a field is empty or no
        /// row matches. It also opens the administrator or catalog window as a side effect.
        /// </summary>
        public string nivel(string txtUser, string txtPass, string txtTipo)
        {
            string str = "";
            if ((txtUser == "") || (txtPass == "") || (txtTipo == ""))
            {
                MessageBox.Show(" Debes ingresar todos los valores");
            }
            else
            {
                OleDbCommand command = new OleDbCommand();
                command.Connection = conectar(almacen);
                // OLE DB binds the ? markers by the order in which parameters are added, so the
                // three AddWithValue calls must stay in this order. The "@" names are not used for
                // binding.
                command.CommandText = "SELECT * FROM usuario WHERE usuario=? AND contraseña=? AND nivel=?";
                command.Parameters.AddWithValue("@usuario", txtUser);
                command.Parameters.AddWithValue("@contraseña", txtPass);
                command.Parameters.AddWithValue("@nivel", txtTipo);
                OleDbDataReader reader = command.ExecuteReader();
                // The break stops after the first row. Columns 1, 2 and 3 are read by position as
                // user, password and level.
                while (reader.Read())
                {
                    usuario = Convert.ToString(reader.GetValue(1));
                    contraseña = Convert.ToString(reader.GetValue(2));
                    str = Convert.ToString(reader.GetValue(3));
                    break;
                }
                desconectar(command.Connection);
                // This check uses C# string equality, so it is case-sensitive. When no row was
                // found, str is "" and the check fails, because the typed level cannot be empty
                // here.
                if ((txtUser != usuario) || (txtPass != contraseña) || (txtTipo != str))
                {
                    MessageBox.Show(" Nombre de usuario, Contraseña y/o Nivel son incorrectos");
                    // In practice the hint appears whenever the typed level is anything other than
                    // exactly "A" or "U".
                    if (((txtTipo != "A") && (txtTipo != "U")) || ((txtTipo == "a") && (txtTipo == "u")))
                    {
                        MessageBox.Show(" El nivel   ¿" + txtTipo + "?  no existe debe ser A ó U");
                        MessageBox.Show(" Si apenas te registraste solo tendras nivel U de Usaurio");
                    }
                }
                else if ((txtTipo == "A") && (str == txtTipo))
                {
                    // Level "A" opens the administrator form.
                    Administrador administrador = new Administrador();
                    MessageBox.Show(" Bienvenido al sistema Administrador " + txtUser);
                    administrador.Show();
                }
                else if ((txtTipo == "U") && (str == txtTipo))
                {
                    // Level "U" opens the catalog form.
                    Catalogo catalogo = new Catalogo();
                    MessageBox.Show(" Bienvenido al sistema Usuario " + txtUser);
                    catalogo.Show();
                }
                else
                {
                    // Reached when the credentials match a row whose level is neither "A" nor "U".
                    MessageBox.Show(" Debes registrarte antes de ingresar al sistema ");
                }
            }
            return str;
        }

        /// <summary>
        /// Returns the highest id plus one: a maximum of 7 gives 8. An empty table makes MAX return
        /// DBNull, which gives 1. The method is static and reads the drive from Inicio.unidad
        /// directly.
        /// </summary>
        public static int GenerarId()
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(Inicio.unidad);
            command.CommandText = "SELECT MAX(id_usuario) FROM usuario";
            object max = command.ExecuteScalar();
            command.Connection.Close();
            return (max is DBNull) ? 1 : Convert.ToInt32(max) + 1;
        }

        /// <summary>
        /// Each new account gets level "U". The id is generated before the inputs are checked, so a
        /// query runs even when validation fails.
        /// </summary>
        public void Insertar_Usuarios(string txtNombre, string txtContraseña, string txtConfRegistro)
        {
            int num = GenerarId();
            string str = "U";
            string str2 = "";
            if ((txtNombre == "") || (txtContraseña == "") || (txtConfRegistro == ""))
            {
                MessageBox.Show(" No haz ingresado valores en alguno de los campos");
            }
            else if (txtContraseña != txtConfRegistro)
            {
                MessageBox.Show("Contraseña no coinciden");
                txtContraseña = "";
                txtConfRegistro = "";
            }
            else
            {
                OleDbCommand command = new OleDbCommand();
                command.Connection = conectar(almacen);
                // Looks up the name first, so an existing name is rejected before the insert.
                command.CommandText = "SELECT * FROM usuario WHERE usuario =?";
                command.Parameters.AddWithValue("@usuario", txtNombre);
                OleDbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    str2 = Convert.ToString(reader.GetValue(1));
                    break;
                }
                desconectar(command.Connection);
                // When no row matches, str2 stays "". Empty names were rejected above, so they
                // cannot match.
                if (txtNombre == str2)
                {
                    MessageBox.Show("Usuario ya existe. Escribe otro nombre de usuario");
                    txtNombre = "";
                }
                else
                {
                    OleDbCommand command2 = new OleDbCommand();
                    command2.Connection = conectar(almacen);
                    // The id is joined into the SQL text and the other three values go in as
                    // parameters. VALUES without a column list depends on the table's column
                    // order: id, user, password, level.
                    command2.CommandText = "INSERT INTO usuario VALUES(" + num + ",?,?,?)";
                    command2.Parameters.AddWithValue("@usuario", txtNombre);
                    command2.Parameters.AddWithValue("@contraseña", txtContraseña);
                    command2.Parameters.AddWithValue("@nivel", str);
                    command2.ExecuteNonQuery();
                    desconectar(command2.Connection);
                    MessageBox.Show("Usuario creado");
                    // After a successful registration a new Form1 is shown.
                    Form1 form = new Form1();
                    form.Show();
                }
            }
        }

        /// <summary>
        /// Returns the rows affected, which is 1 after an insert and 0 when the name already
        /// exists. Unlike Insertar_Usuarios, the caller supplies both the id and the level.
        /// </summary>
        public int InsertarAdmin_User(int txtId, string txtUsu, string txtPass, string txtNivel)
        {
            int num = 0;
            string str = "";
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "SELECT * FROM usuario WHERE usuario=?";
            command.Parameters.AddWithValue("@usuario", txtUsu);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Column 1 is read as the user name. Only the first row is taken.
                str = Convert.ToString(reader.GetValue(1));
                break;
            }
            desconectar(command.Connection);
            if (txtUsu == str)
            {
                MessageBox.Show("Usuario ya existe. Escribe otro nombre de usuario");
            }
            else
            {
                OleDbCommand command2 = new OleDbCommand();
                command2.Connection = conectar(almacen);
                command2.CommandText = "INSERT INTO usuario VALUES (" + txtId + ",?,?,?)";
                command2.Parameters.AddWithValue("@usuario", txtUsu);
                command2.Parameters.AddWithValue("@contraseña", txtPass);
                command2.Parameters.AddWithValue("@nivel", txtNivel);
                num = command2.ExecuteNonQuery();
                desconectar(command2.Connection);
            }
            return num;
        }

        /// <summary>
        /// Fills the combo from column 1 of niveles and puts a placeholder at index 0. A selection
        /// index above 0 therefore means a real level.
        /// </summary>
        public void seleccionarN(ComboBox cb)
        {
            cb.Items.Clear();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "SELECT * FROM niveles";
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                cb.Items.Add(reader[1].ToString());
            }
            desconectar(command.Connection);
            cb.Items.Insert(0, "---- Seleccione Nivel---");
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Binds the grid to every user whose name contains the text. Typing "an" sends "%an%",
        /// which matches "Juan".
        /// </summary>
        public void InfoUsuario(DataGridView dgv, string txtUser)
        {
            OleDbCommand command = new OleDbCommand();
            OleDbConnection selectConnection = conectar(almacen);
            try
            {
                da = new OleDbDataAdapter(
                    "SELECT * FROM usuario WHERE usuario LIKE ?",
                    selectConnection);
                da.SelectCommand.Parameters.AddWithValue("@usuario", "%" + txtUser + "%");
                dt = new DataTable();
                da.Fill(dt);
                dgv.DataSource = dt;
            }
            catch (Exception exception)
            {
                // A failed query shows the full exception text instead of throwing.
                MessageBox.Show(" No se pudo mostrar la información" + exception.ToString());
            }
            // Runs after both the success and the failure path, so the connection is always closed
            // here.
            desconectar(selectConnection);
        }

        public void ExaminarFotoAgregar(TextBox txtFoto, PictureBox imagen)
        {
            opf.Title = "Abrir imagen";
            if (opf.ShowDialog() == DialogResult.OK)
            {
                // Only the file name, without its folder, goes into the text box.
                txtFoto.Text = opf.SafeFileName;
                System.Drawing.Image anterior = imagen.Image;
                imagen.Image = System.Drawing.Image.FromFile(opf.FileName);
                // The old image is disposed only after the new one is assigned, so the PictureBox
                // never holds a disposed image.
                if (anterior != null) anterior.Dispose();
            }
        }

        /// <summary>
        /// Returns columns 0, 2, 3 and 5 of the last matching product row, or null when none
        /// matches, so callers must check for null.
        /// </summary>
        public string[] captar_info_producto(string txtNombre)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "SELECT * FROM productos where nombre=?";
            command.Parameters.AddWithValue("@nombre", txtNombre);
            OleDbDataReader reader = command.ExecuteReader();
            string[] dst = null;
            while (reader.Read())
            {
                string[] strArray = new string[4];
                strArray[0] = reader[0].ToString();
                strArray[1] = reader[2].ToString();
                strArray[2] = reader[3].ToString();
                strArray[3] = reader[5].ToString();
                dst = strArray;
            }
            desconectar(command.Connection);
            return dst;
        }

        /// <summary>
        /// Works the same way as seleccionarN, but lists user names from column 1 of usuario.
        /// </summary>
        public void seleccionUsuarioEditar(ComboBox cb)
        {
            cb.Items.Clear();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "SELECT * FROM usuario";
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                cb.Items.Add(reader[1].ToString());
            }
            desconectar(command.Connection);
            cb.Items.Insert(0, "---- Seleccione un Usuario ---");
            cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Returns columns 0 to 3 (id, user, password, level) of the last matching row, or null
        /// when the name is not found.
        /// </summary>
        public string[] captar_info(string txtNombre)
        {
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "SELECT * FROM usuario WHERE usuario=?";
            command.Parameters.AddWithValue("@usuario", txtNombre);
            OleDbDataReader reader = command.ExecuteReader();
            string[] dst = null;
            while (reader.Read())
            {
                string[] strArray = new string[4];
                strArray[0] = reader[0].ToString();
                strArray[1] = reader[1].ToString();
                strArray[2] = reader[2].ToString();
                strArray[3] = reader[3].ToString();
                dst = strArray;
            }
            desconectar(command.Connection);
            return dst;
        }

        public void ComboMostrarUser(ComboBox cb, TextBox txtId, TextBox txtUsuario, TextBox txtContra, TextBox txtNivel)
        {
            // Index 0 is the placeholder, so it is skipped. The lookup uses the displayed text.
            if (cb.SelectedIndex > 0)
            {
                string[] strArray = captar_info(cb.Text);
                txtId.Text = strArray[0];
                txtUsuario.Text = strArray[1];
                txtContra.Text = strArray[2];
                txtNivel.Text = strArray[3];
            }
        }

        /// <summary>
        /// The id is joined into the SQL as an integer and the other values are parameters. The
        /// method returns the rows updated, which is 0 when the id does not exist.
        /// </summary>
        public int Modificar_usu(int txtId_usaer, string txtUsu, string txtPass, string txtTipo)
        {
            int num = 0;
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "UPDATE usuario SET usuario=?, contraseña=?, nivel=? WHERE id_usuario=" + txtId_usaer;
            command.Parameters.AddWithValue("@usuario", txtUsu);
            command.Parameters.AddWithValue("@contraseña", txtPass);
            command.Parameters.AddWithValue("@nivel", txtTipo);
            num = command.ExecuteNonQuery();
            desconectar(command.Connection);
            return num;
        }

        /// <summary>
        /// Returns the number of rows deleted, which is 0 for an unknown id.
        /// </summary>
        public int Eliminar_usuario(int id_user)
        {
            int num = 0;
            OleDbCommand command = new OleDbCommand();
            command.Connection = conectar(almacen);
            command.CommandText = "DELETE FROM usuario WHERE id_usuario=" + id_user;
            num = command.ExecuteNonQuery();
            desconectar(command.Connection);
            return num;
        }
    }
}
