/*
 * Base class holding a DisplayType tag that derived classes assign through m_displayType and
 * callers read with GetDisplayType.
 */
namespace Server
{
	public class Display
	{
		public enum DisplayType
		{
			None		= 0,
			New			= 1,
			Hot			= 2,
			Recommand	= 3,
		}
		
		protected DisplayType m_displayType;
		
		public Display()
		{
		}
		
		public DisplayType GetDisplayType()
		{
			return m_displayType;
		}
	}
}
