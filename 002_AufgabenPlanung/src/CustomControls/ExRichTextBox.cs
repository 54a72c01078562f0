/*
 * Makes the rich text box create its window from the RichEdit50W class. CreateParams loads the
 * library that registers that class and swaps the class name. If loading fails, it falls back to
 * the base class name. LoadLibrary wraps the native call and turns a zero handle into a
 * Win32Exception carrying the last error code.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace AufgabenPlanung.CustomControls
{
    /// <summary>
    /// Die TextBox mit den implementierten Richtext-Funktionen
    /// </summary>
    public class ExRichTextBox : RichTextBoxEx
    {
        /// <summary>
        /// SetLastError = true lets Marshal.GetLastWin32Error read the failure code after
        /// LoadLibraryW returns.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibraryW(string s_File);

        public static IntPtr LoadLibrary(string s_File)
        {
            IntPtr ret_val = LoadLibraryW(s_File);
            if (ret_val != IntPtr.Zero)
                return ret_val;
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }

        /// <summary>
        /// CreateParams-Eigenschaft (geerbt von Control)
        /// </summary>
        protected override CreateParams CreateParams       
        {
            get
            {
                CreateParams parms = base.CreateParams;
                try
                {
                    // The class name is only switched after the DLL loaded. If LoadLibrary throws,
                    // the catch returns parms with the base class name unchanged.
                    LoadLibrary("MsftEdit.dll");
                    parms.ClassName = "RichEdit50W";
                }
                catch
                {
                    return parms;
                }
                return parms;
            }
        }
    }
}
