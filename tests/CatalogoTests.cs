namespace Prueba_Proyecto2.Tests
{
    using System.Linq;
    using Xunit;

    public class CatalogoTests : Base
    {
        private readonly Catalogo catalogo;

        public CatalogoTests()
        {
            catalogo = new Catalogo();
            catalogo.Show();
        }

        private void Elegir(string producto, int cantidad)
        {
            catalogo.cbProductos.SelectedItem = producto;
            // The index equals the quantity: index 3 gives 3 units in the total test.
            catalogo.cbCantidad.SelectedIndex = cantidad;
        }

        [Fact]
        public void CadaListaTieneSoloLosProductosDeSuDepartamento()
        {
            Assert.Equal(new[] { "--Seleccione producto--", "Televisor", "Laptop" }, catalogo.cbProductos.Items.Cast<string>());
            Assert.Equal(new[] { "--Seleccione producto--", "Refrigerador", "Lavadora" },
                catalogo.cbProductosD.Items.Cast<string>());
        }

        [Fact]
        public void ElegirProductoYCantidadMuestraPrecioImagenYTotal()
        {
            catalogo.cbProductosD.SelectedItem = "Lavadora";
            Assert.Equal("Lavadora|6500", catalogo.txtNombre.Text + "|" + catalogo.txtPrecio.Text);
            Assert.NotNull(catalogo.pbElec.Image);
            catalogo.cbCantidad.SelectedIndex = 3;
            // 3 × 6500 = 19500.
            Assert.Equal("19500", catalogo.txtTotal.Text);
        }

        [Fact]
        public void ComprarGuardaLaVentaYDescuentaLaExistencia()
        {
            Responder(catalogo.btnComprar.PerformClick);
            // Nothing is chosen, so the guard stops the sale.
            Assert.Equal("0", Sql("SELECT count(*) FROM venta_usuario"));
            Elegir("Televisor", 2);
            Responder(catalogo.btnComprar.PerformClick);
            Assert.Equal("Televisor|2|14000", Sql("SELECT producto, cantidad, total FROM venta_usuario"));
            // 2 units give a total of 14000, so each costs 7000. The stock drops from 10 to 8.
            Assert.Equal("8", Sql("SELECT existencia FROM productos WHERE nombre='Televisor'"));
        }

        [Fact]
        public void DevolverAumentaLaExistencia()
        {
            Responder(catalogo.btnDevolver.PerformClick);
            Elegir("Laptop", 4);
            Responder(catalogo.btnDevolver.PerformClick);
            // The stock of 5 plus the 4 returned gives 9.
            Assert.Equal("9", Sql("SELECT existencia FROM productos WHERE nombre='Laptop'"));
        }
    }
}
