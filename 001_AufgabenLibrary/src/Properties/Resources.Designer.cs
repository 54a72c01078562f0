using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace AufgabenLibrary.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("AufgabenLibrary.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static byte[] AufgabenLayoutLsp
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AufgabenLayoutLsp", resourceCulture);
			}
		}

		internal static string AufgabenLayoutLst
		{
			get
			{
				return ResourceManager.GetString("AufgabenLayoutLst", resourceCulture);
			}
		}

		internal static byte[] AufgabenLayoutLsv
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AufgabenLayoutLsv", resourceCulture);
			}
		}

		internal static byte[] AufgabenListeLayoutLsp
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AufgabenListeLayoutLsp", resourceCulture);
			}
		}

		internal static string AufgabenListeLayoutLst
		{
			get
			{
				return ResourceManager.GetString("AufgabenListeLayoutLst", resourceCulture);
			}
		}

		internal static byte[] AufgabenListeLayoutLsv
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AufgabenListeLayoutLsv", resourceCulture);
			}
		}

		internal static byte[] AuswertungAufgabeLsp
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungAufgabeLsp", resourceCulture);
			}
		}

		internal static string AuswertungAufgabeLst
		{
			get
			{
				return ResourceManager.GetString("AuswertungAufgabeLst", resourceCulture);
			}
		}

		internal static byte[] AuswertungAufgabeLsv
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungAufgabeLsv", resourceCulture);
			}
		}

		internal static byte[] AuswertungKundennummerLsp
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungKundennummerLsp", resourceCulture);
			}
		}

		internal static string AuswertungKundennummerLst
		{
			get
			{
				return ResourceManager.GetString("AuswertungKundennummerLst", resourceCulture);
			}
		}

		internal static byte[] AuswertungKundennummerLsv
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungKundennummerLsv", resourceCulture);
			}
		}

		internal static byte[] AuswertungMitarbeiterLsp
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungMitarbeiterLsp", resourceCulture);
			}
		}

		internal static string AuswertungMitarbeiterLst
		{
			get
			{
				return ResourceManager.GetString("AuswertungMitarbeiterLst", resourceCulture);
			}
		}

		internal static byte[] AuswertungMitarbeiterLsv
		{
			get
			{
				return (byte[])ResourceManager.GetObject("AuswertungMitarbeiterLsv", resourceCulture);
			}
		}
	}
}
