/*
 * Requests or returns a value of the kind named by ObjektType, with Value holding the payload as a
 * plain object. The receiver has to cast Value according to Type.
 */
using System;

namespace AufgabenLibrary.ServerLibrary.NachrichtenTypen
{
	[Serializable]
	public sealed class ObjectNachricht : IClientNachricht, IServerNachricht
	{
		public enum ObjektType
        {
			Aufgabe,
			Arbeitsgruppen,
			Einstellungen,
			KarussellAnfrageExpired,
			Karussellaufgabe,
			Kunde,
			[Obsolete("Diese Option hat keinen Einfluss mehr seit Version 3.5. Sie ist nur noch vorhanden aufgrund von Kompatibilität mit älteren Versionen, welche ansonsten nicht mehr updaten könnten.")]
			Lizensierung,
			MitarbeiterAktiv,
			MitarbeiterAlle,
			Zeiterfassung,
			MeineAufgabenVergessen,
			AndereMitarbeiterVergessen,
			GruppenAufgabenVergessen,
			Konfiguration,
			ClientVersion,
			Kundenaufgaben,
			Kundenimport,
			Systemprotokolle
		}

		public object Value
		{
			get;
			private set;
		}

		public ObjektType Type
		{
			get;
			private set;
		}

		public ObjectNachricht(ObjektType type)
		{
            // Aufgabe, Kundenaufgaben and Kundenimport cannot be requested without a value and
            // throw ArgumentException. Every other type is accepted with Value null.
            switch(type)
            {
				case ObjektType.Aufgabe: 
				case ObjektType.Kundenaufgaben:
				case ObjektType.Kundenimport:
					
					throw new ArgumentException("type wird nicht unterstützt. Um die Daten einer Aufgabe anzufordern, verwenden Sie die Funktion der AufgabenApi GetAufgabe()");
			}
			
	        Value = null;
			Type = type;
		}

		/// <summary>
		/// Performs no type check, so any ObjektType is allowed here, including the three the other
		/// constructor rejects.
		/// </summary>
		public ObjectNachricht(object value, ObjektType type)
		{
			Value = value;
			Type = type;
		}
	}
}
