/*
 * Builds a non-type element collector filtered by the INVALID built-in category and the Wall
 * class, iterates it without acting on any element, then starts and commits a transaction that
 * changes nothing and returns Succeeded.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;

namespace ModelAutoPlacement
{
    /// <summary>
    /// サンプルコード作成のためのクラス
    /// Revit API研修テキスト参照
    /// </summary>
    [Transaction(TransactionMode.Manual)]
	public class Command : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			UIApplication uiapp = commandData.Application;
			UIDocument uidoc = uiapp.ActiveUIDocument;
			Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
			Document doc = uidoc.Document;
			Autodesk.Revit.UI.Selection.Selection choice = uidoc.Selection;
			var col_Wall = new FilteredElementCollector(doc)
				.WhereElementIsNotElementType()
				.OfCategory(BuiltInCategory.INVALID)
				.OfClass(typeof(Wall));
			foreach (Element e in col_Wall)
			{

			}
			//using文は、using内部で処理を行うために、Revit APIに制限がかかるので
			//使い方次第
			using (Transaction trans = new Transaction(doc))
			{
				// A Revit transaction must be started before any model change and committed to
				// keep it; nothing happens between these two calls.
				trans.Start("Transaction Name");
				trans.Commit();
			}

			//返り値の情報が決まっている失敗を返すときは、
			//Result.Failedを返す必要性がある
			return Result.Succeeded;
		}
	}
}
