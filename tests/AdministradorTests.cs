namespace Prueba_Proyecto2.Tests
{
    using System.Linq;
    using System.Windows.Forms;
    using Xunit;

    public class AdministradorTests : Base
    {
        private readonly Administrador administrador;

        public AdministradorTests()
        {
            // Seeded before the form is built, because its constructor already fills the edit list
            // and the grid.
            Sql("INSERT INTO usuario VALUES (7, 'ana', 'clave', 'U'), (8, 'mariana', 'otra', 'U')");
            administrador = new Administrador();
            administrador.Show();
        }

        [Fact]
        public void AgregaUnUsuarioConElNivelElegidoPeroNoUnNombreTomado()
        {
            Assert.Equal(new[] { "---- Seleccione Nivel---", "A", "U" }, administrador.cbNivel.Items.Cast<string>());
            administrador.txtUsuario.Text = "luz";
            administrador.txtContraseña.Text = "sol";
            administrador.cbNivel.SelectedItem = "A";
            Responder(administrador.btnAgregar.PerformClick);
            // Rows come back with their columns joined by '|'.
            Assert.Equal("1001|luz|sol|A", Sql("SELECT * FROM usuario WHERE usuario='luz'"));

            administrador.txtUsuario.Text = "ana";
            // "ana" is taken, so nothing is stored and the next id stays at 1002.
            Responder(administrador.btnAgregar.PerformClick);
            Assert.Equal("", Sql("SELECT * FROM usuario WHERE id_usuario=1002"));
            Assert.Equal("1002", administrador.txtId.Text);
        }

        [Fact]
        public void LaBusquedaMuestraSoloLosUsuariosQueCoinciden()
        {
            // The search matches inside names, so "ana" also finds "mariana". Sorting makes the
            // grid order irrelevant.
            administrador.txtBuscar.Text = "ana";
            var usuarios = administrador.dgvUsuarios.Rows.Cast<DataGridViewRow>().Where(f => !f.IsNewRow);
            Assert.Equal(new object[] { "ana", "mariana" }, usuarios.Select(f => f.Cells[1].Value).OrderBy(u => u));
        }

        [Fact]
        public void ElegirUnUsuarioLlenaLosCamposYSeModificaOElimina()
        {
            // With no user chosen, both buttons stop at their guard. The count of 3 is the two
            // seeded users plus the starting row.
            Responder(administrador.btnModificar.PerformClick);
            Responder(administrador.btnEliminar.PerformClick);
            Assert.Equal("3", Sql("SELECT count(*) FROM usuario"));

            administrador.cbEditar.SelectedItem = "ana";
            Assert.Equal(new[] { "7", "ana", "clave", "U" }, new[] { administrador.txtIdEditar.Text,
                administrador.txtUsuarioEditar.Text, administrador.txtContraseñaEditar.Text, administrador.txtNivelEditar.Text });

            administrador.txtContraseñaEditar.Text = "nueva";
            administrador.txtNivelEditar.Text = "A";
            Responder(administrador.btnModificar.PerformClick);
            Assert.Equal("7|ana|nueva|A", Sql("SELECT * FROM usuario WHERE id_usuario=7"));

            Responder(administrador.btnEliminar.PerformClick);
            Assert.Equal("", Sql("SELECT * FROM usuario WHERE id_usuario=7"));
            Assert.DoesNotContain("ana", administrador.cbEditar.Items.Cast<string>());
        }

        [Fact]
        public void LaBusquedaDeProductoMuestraSuPrecioYExistencia()
        {
            administrador.txtProducto.Text = "Laptop";
            // No Responder here, because a found product shows no MessageBox.
            administrador.btnBuscarProducto.PerformClick();
            Assert.Equal(new[] { "2", "12000", "5" }, new[] { administrador.txtIdProducto.Text,
                administrador.txtPrecio.Text, administrador.txtExistencia.Text });
        }
    }
}
