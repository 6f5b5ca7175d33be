using System;

namespace JalveNo
{
    /// <summary>
    /// Clase que aloja el método "Agregar". Para generación de reporte con relación a errores, y/o procedimientos exitosos.
    /// </summary>
    public class ClsBitacora
    {
        #region METODOS
        /// <summary>
        /// Función que escribe en la bitacora.
        /// </summary>
        /// <param name="strTexto">Cadena de caracteres de Error</param>
        public static void Agregar(String strTexto)
        {
            // Appends a timestamped line to Bitacora.txt, resolved against the current working
            // directory. Any failure is swallowed, so logging never throws to the caller.
            try
            {
                string ubicacion;
                ubicacion = "Bitacora.txt";
                System.IO.StreamWriter archivo;
                archivo = new System.IO.StreamWriter(ubicacion, true);
                archivo.WriteLine(System.DateTime.Now.ToString("") + " ........... " + strTexto);
                archivo.Close();
            }
            catch (Exception) { }
        }
        #endregion
    }

}
