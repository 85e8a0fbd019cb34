[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Prueba_Proyecto2.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    // Each test gets a fresh venta.mdb, made from ProyectoFinal/venta.sql in <dir>/X:/ProyectoFinal/
    // beside the pictures, with Inicio.unidad set to <dir>/X, as the program reads C:/ProyectoFinal/.
    public abstract class Base : IDisposable
    {
        private readonly string baseDatos;

        protected Base()
        {
            string origen = Origen();
            Inicio.unidad = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "X");
            string imagenes = Directory.CreateDirectory(Inicio.unidad + ":/ProyectoFinal/img/img").FullName;
            foreach (string imagen in Directory.GetFiles(origen + "/img/img"))
                File.Copy(imagen, Path.Combine(imagenes, Path.GetFileName(imagen)));
            baseDatos = Inicio.unidad + ":/ProyectoFinal/venta.mdb";
            Sql(".read '" + origen + "/venta.sql'");
        }

        private static string Origen([CallerFilePath] string aqui = "") =>
            Path.Combine(Path.GetDirectoryName(aqui), "..", "ProyectoFinal");

        // Runs one statement on the test's venta.mdb with sqlite3 and gives back what it prints.
        protected string Sql(string orden) => Ejecutar("sqlite3", "'" + baseDatos + "' \"" + orden + "\"");

        private static string Ejecutar(string programa, string argumentos)
        {
            var proceso = Process.Start(new ProcessStartInfo(programa, argumentos)
                { UseShellExecute = false, RedirectStandardOutput = true });
            string salida = proceso.StandardOutput.ReadToEnd().Trim();
            proceso.WaitForExit();
            return salida;
        }

        // Runs the action while a timer closes each message box it opens (Mono lists them in Application.OpenForms).
        protected static void Responder(Action accion)
        {
            using (var reloj = new Timer { Interval = 50 })
            {
                reloj.Tick += (s, e) =>
                {
                    foreach (Form caja in Abiertas<Form>().Where(f => f.GetType().Name == "MessageBoxForm"))
                        caja.Close();
                };
                reloj.Start();
                accion();
            }
        }

        protected static T[] Abiertas<T>() => Application.OpenForms.OfType<T>().ToArray();

        // Counts this process's open files on the test's venta.mdb, as /proc lists them.
        private int Abiertos() =>
            Ejecutar("find", "/proc/" + Process.GetCurrentProcess().Id + "/fd -lname '" + Path.GetFullPath(baseDatos) + "*'")
                .Split('\n').Count(l => l != "");

        // Every connection that a test's clicks open is closed again.
        public void Dispose()
        {
            foreach (Form forma in Abiertas<Form>())
                forma.Dispose();
            Xunit.Assert.Equal(0, Abiertos());
        }
    }
}
