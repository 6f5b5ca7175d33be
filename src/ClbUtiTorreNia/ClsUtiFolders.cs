using System.IO;

namespace ClbUtiTorreNia
{
    /// <summary>
    /// Utilerías de carpetas y archivos.
    /// </summary>
    public class ClsUtiFolders
    {
        #region Metodos
        /// <summary>
        /// Indica si existe la carpeta.
        /// </summary>
        public bool Existe(string strRuta)
        {
            return Directory.Exists(strRuta);
        }
        /// <summary>
        /// Indica si existe el archivo.
        /// </summary>
        public bool ExisteArchivo(string strRuta)
        {
            return File.Exists(strRuta);
        }
        #endregion
    }
}
