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
            Registrar("ana", "clave", "clave");
            Assert.Equal("ana|clave|U", Sql("SELECT usuario, contraseña, nivel FROM usuario WHERE usuario='ana'"));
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
            Assert.Equal("1", Sql("SELECT count(*) FROM usuario"));
        }
    }
}
