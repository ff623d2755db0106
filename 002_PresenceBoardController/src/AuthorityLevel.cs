/*
 * Six access levels numbered 0 to 5, so levels compare as integers.
 */
namespace PresenceBoard.Controller
{
	public enum AuthorityLevel
	{
		AdminHigh = 5,
		AdminMiddle = 4,
		AdminLow = 3,
		Boss = 2,
		Own = 1,
		Other = 0
	}

}
