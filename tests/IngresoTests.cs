namespace Prueba_Proyecto2.Tests
{
    using Xunit;

    public class IngresoTests : Base
    {
        private static void Ingresar(string usuario, string contraseña, string nivel)
        {
            var login = new Form1();
            login.Show();
            login.txtUsuario.Text = usuario;
            login.txtContraseña.Text = contraseña;
            login.txtNivel.Text = nivel;
            Responder(login.btnIngresar.PerformClick);
        }

        private static void Registrar(string usuario, string contraseña, string confirmar)
        {
            var inicio = new Inicio();
            inicio.Show();
            // The click copies txtUnidad into Inicio.unidad, so this keeps the drive already set
            // instead of the default "C".
            inicio.txtUnidad.Text = Inicio.unidad;
            inicio.txtUsuario.Text = usuario;
            inicio.txtContraseña.Text = contraseña;
            inicio.txtConfirmar.Text = confirmar;
            Responder(inicio.btnRegistrarse.PerformClick);
        }

        [Fact]
        public void ElAdministradorIngresaYSeAbreAdministrador()
        {
            Ingresar("admin", "admin", "A");
            Assert.Single(Abiertas<Administrador>());
            Assert.Empty(Abiertas<Catalogo>());
        }

        [Fact]
        public void UnUsuarioRegistradoIngresaConNivelUYSeAbreCatalogo()
        {
            // Ids 1 to 998 are taken, so a new id must come after them.
            Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 998) " +
                "INSERT INTO usuario SELECT i, 'u' || i, 'x', 'U' FROM n");
            Registrar("ana", "clave", "clave");
            // Even with ids up to 998 in use, the new user gets 1001 and level "U".
            Assert.Equal("1001|ana|clave|U", Sql("SELECT * FROM usuario WHERE usuario='ana'"));
            // A successful registration opens the login form.
            Assert.Single(Abiertas<Form1>());

            Ingresar("ana", "clave", "U");
            Assert.Single(Abiertas<Catalogo>());
            Assert.Empty(Abiertas<Administrador>());
        }

        [Fact]
        public void UnaContraseñaIncorrectaNoAbreNinguno()
        {
            Ingresar("admin", "otra", "A");
            Assert.Empty(Abiertas<Administrador>());
            Assert.Empty(Abiertas<Catalogo>());
        }

        [Fact]
        public void ElRegistroNoGuardaContraseñasDistintasNiUnNombreTomado()
        {
            Registrar("luis", "una", "otra");
            Registrar("admin", "clave", "clave");
            // Both registrations are refused, so only the starting row remains.
            Assert.Equal("1", Sql("SELECT count(*) FROM usuario"));
        }
    }
}
