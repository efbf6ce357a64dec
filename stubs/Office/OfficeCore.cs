// Stand-in for office.dll (namespace Microsoft.Office.Core): the shared Office enums the graders
// compare shape types, text orientation and tri-states with.
namespace Microsoft.Office.Core
{
	public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
	public enum MsoShapeType { msoShapeTypeMixed = -2, msoChart = 3, msoPicture = 13, msoTextEffect = 15, msoTextBox = 17 }
	public enum MsoTextOrientation { msoTextOrientationHorizontal = 1, msoTextOrientationVerticalFarEast = 4 }
}
