using System;
using System.Data;
using System.IO;
using PresenceBoardManager;
using Xunit;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// Manager のバルクデータ取込前チェック (XmlPBStandardReader + BalkLoadDataValidator)
	/// </summary>
	public class ManagerImportTests
	{
		internal static string DataPath(string name)
		{
			return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), name);
		}

		private static bool Validate(string path, out string message)
		{
			DataSet ds = new XmlPBStandardReader(path).XMLBalkDataSet();
			BalkLoadDataValidator v = new BalkLoadDataValidator(ds, false);
			bool ok = v.TitlesValidate() & v.OrganizaitonsValidate();
			ok &= v.EmployeesValidate();
			message = v.ErrorMessage;
			ok &= v.AdminsValidate();
			return ok;
		}

		[Fact]
		public void StandardXmlPassesAndBadGenderIsRejected()
		{
			string message;
			Assert.True(Validate(DataPath("Standard.xml"), out message));

			string bad = Path.GetTempFileName();
			File.WriteAllText(bad, File.ReadAllText(DataPath("Standard.xml")).Replace("<Gender>M</Gender>", "<Gender>X</Gender>"));
			try
			{
				Assert.False(Validate(bad, out message));
				Assert.Contains("EmployeesテーブルのGenderフィールドに入力されている'X'は不正な値です。", message);
			}
			finally
			{
				File.Delete(bad);
			}
		}
	}
}
