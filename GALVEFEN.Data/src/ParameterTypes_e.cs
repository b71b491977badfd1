/*
 * Lists the two kinds of value a chart parameter can hold.
 */
namespace GALVEFEN
{
	public enum ParameterTypes_e
	{
		INTEGER,
		COLOR
	}
}
