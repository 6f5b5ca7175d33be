using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace JalveNo.Tests
{
    /// <summary>
    /// Arranca el servicio de timbrado de prueba (stubs/PacStandIn) con mono en el prefijo por
    /// omisión y lo detiene al terminar.
    /// </summary>
    public sealed class ServidorPac : IDisposable
    {
        public const string Url = "http://localhost:8081/Service1.asmx";
        public const string Usuario = "PRUEBA";
        public const string Password = "PRUEBA";
        private readonly Process _Proceso;

        public ServidorPac()
        {
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Facturas.Base, "PacStandIn.exe") + "\" --xslt \"" + Facturas.Xslt + "\" --usuario " + Usuario + " --password " + Password);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            _Proceso = Process.Start(psi);
            string linea = _Proceso.StandardOutput.ReadLine();
            if (linea == null || !linea.StartsWith("Escuchando en"))
                throw new InvalidOperationException("El servicio de timbrado de prueba no arrancó: " + linea);
            // El resto de la salida se descarta para que el proceso nunca se detenga al escribir.
            new System.Threading.Thread(() => _Proceso.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            if (!_Proceso.HasExited)
                _Proceso.Kill();
            _Proceso.WaitForExit();
        }
    }

    [CollectionDefinition("Pac")]
    public class ColeccionPac : ICollectionFixture<ServidorPac>
    {
    }
}
