using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using ClbUtiTorreNia;



namespace JalveNo
{
    /// <summary>
    /// Builds the command line that runs cfd.jar, passes it to the stored procedure spFacCFDSello,
    /// and collects the StrResult column it returns.
    /// </summary>
    class ClsDatCFDJar
    {
        #region Metodos

        /// <summary>
        /// Sobrecarga de este método. Método que calcula el sello digital, y el texto de verificacion con el archivo jar
        /// </summary>
        /// <param name="strRutaKey">Requerido</param>
        /// <param name="strLlave">Requerido</param>
        /// <param name="strRutaCer">Requerido</param>
        /// <param name="strRutaXML">Requerido</param>
        /// <param name="strRutaCFD">Requerido</param>
        /// <param name="strConexion">Requerido</param>
        /// <returns>Regresa vacío si es exitoso, de lo contrario regresa el mensaje de error.</returns>
        public string Sello(string strRutaKey, string strLlave, string strRutaCer,
                                    string strRutaXML, string strRutaCFD, string strConexion)
        {
            //Evita que los valores rompan las comillas del comando
            if ((strRutaKey + strLlave + strRutaCer + strRutaXML + strRutaCFD).Contains("\""))
                return "Los parámetros no deben contener comillas";

            string strResult = "";
            SqlConnection con = new SqlConnection(strConexion);
            SqlCommand cmd = new SqlCommand();//objeto para ejecutar comandos
            
            string strParam = "";
            string strCmd = ""; //Es el comando que se ejecutará en el SP
            ClsUtiFolders objFolders = new ClsUtiFolders();
            //El archivo Jar se encuentra ene el mismo directorio de cada empresa
            string strRutaFileJar = strRutaCFD;
            // All values go into one quoted argument, separated by '|'. For strRutaCFD = C:\Emp
            // the command becomes java -jar "C:\Emp\cfd.jar" "xml|key|llave|cer|xml". The quote
            // check above keeps any value from closing these quotes early.
            strParam = "\"" + strRutaXML + "|" + strRutaKey + "|" + strLlave + "|" + strRutaCer + "|" +  strRutaXML + "\"";
            strCmd = "java -jar \"" + strRutaCFD + "\\cfd.jar\"";
            strCmd = strCmd + " " + strParam;

            try
            {
                SqlParameter[] arrParametros = new SqlParameter[1];
                arrParametros[0] = new SqlParameter("@Cmd", SqlDbType.VarChar);
                arrParametros[0].Value = strCmd;
                cmd.CommandText = "spFacCFDSello";
                cmd.Parameters.Add(arrParametros[0]);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Connection = con;
                con.Open();
                SqlDataReader drResultado = cmd.ExecuteReader();
                DataTable dtResultado = new DataTable();
                dtResultado.Load(drResultado);
                // Rows are concatenated in order. With no rows the result stays empty, which
                // callers read as success.
                foreach (DataRow drFila in dtResultado.Rows)
                {
                    strResult += drFila["StrResult"].ToString();
                }//foreach
            }//try
            catch (Exception ex)
            {
                // The full exception text, stack trace included, becomes the return value, so any
                // non-empty string means failure.
                strResult = ex.ToString();
            }//catch
            finally
            {
                cmd.Dispose();
                con.Close();
                con.Dispose();
            }//finally

              return strResult;
        }//Sello
        #endregion
    }//ClsDatCFDJar
}//namespace
