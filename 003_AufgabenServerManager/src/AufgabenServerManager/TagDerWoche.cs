/*
 * German weekday names numbered from Sonntag 0 to Samstag 6.
 */
namespace AufgabenServerManager
{
	internal enum TagDerWoche
	{
		Sonntag = 0,
		Montag,
		Dienstag,
		Mittwoch,
		Donnerstag,
		Freitag,
		Samstag
	}
}
