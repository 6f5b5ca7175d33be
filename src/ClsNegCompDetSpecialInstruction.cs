/*
 * Sets a special-instruction code and appends validated text lines to a list capped at fifteen
 * entries. CargaCode stores the code at once, even if a text later fails. It then runs each text
 * through a ClsNegValString check and returns the first problem as a message; an empty return
 * means every text was accepted.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace JalveNo
{
    class ClsNegCompDetSpecialInstruction
    {
        private CompDetCode _code;
        private List<string> _lsttext;

        public CompDetCode Code { get { return _code; } set { _code = value; } }
        public List<string>  lstText { get { return _lsttext; } set { _lsttext = value; } }

        public string CargaCode(CompDetCode enumCode, List<string> lstText) 
        {
            string strError = "";
            _code = enumCode;

            ClsNegValString oValString = new ClsNegValString();

            if (strError == "")
            {
                // The list is kept across calls, so texts stored by earlier calls count toward the
                // fifteen.
                if (_lsttext == null)
                    _lsttext = new List<string>();

                // The lstText argument must not be null, since foreach over null throws.
                foreach (string itemText in lstText)
                {
                    oValString.Clear();
                    oValString.Carga("Text",itemText, true, true, 1, true, 255);
                    if (oValString.MsgError == "")
                    {
                        // At the cap the text is dropped and the loop continues. With 14 stored
                        // and 3 valid texts passed, one is added and the cap message is returned.
                        if(_lsttext.Count<15)
                            _lsttext.Add(itemText);
                        else 
                            strError="SpecialInstruction Lista Text supero el maximo numero de ocurrencias 15";
                    }
                    else
                    {
                        strError = oValString.MsgError;
                        break;
                    }


                } // foreach
            }

            return strError;


        }


    }
}
