/*
 * Lets tests drive the Manager's Windows Forms screens: Get and Raise reach private fields and
 * event handlers by reflection, Run performs an action while a timer dismisses and records its
 * message boxes, and Command launches the Manager executable under mono and waits for it to exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace PresenceBoard.Tests
{
	/// <summary>
	/// テスト用: Manager (005) の画面を X ディスプレイ上で操作し、コマンドラインで実行する。
	/// </summary>
	internal static class ManagerUi
	{
		/// <summary>画面の非公開フィールド (コントロール)。</summary>
		internal static T Get<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>PerformClick の無い操作のイベントハンドラを呼ぶ (コンボボックスの選択)。</summary>
		internal static void Raise(object form, string handler, object sender)
		{
			form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sender, EventArgs.Empty });
		}

		/// <summary>操作を実行し、その間に開いたメッセージボックスを閉じて、その文を返す。</summary>
		internal static List<string> Run(MethodInvoker action)
		{
			List<string> messages = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 200;
			// A Forms timer ticks only while a message loop runs, such as the modal loop of a box
			// shown during action; each tick closes every open form whose type is MessageBoxForm
			// and keeps its private text.
			timer.Tick += delegate
			{
				// The forms are copied first because closing one removes it from OpenForms while
				// the loop is still running.
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				foreach (Form f in forms)
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
						f.Close();
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return messages;
		}

		/// <summary>タスクスケジューラと同じくコマンドラインで実行する。</summary>
		internal static void Command(string argument)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "PresenceBoardManager.exe " + argument);
			start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
			start.UseShellExecute = false;
			using (Process p = Process.Start(start))
			{
				p.WaitForExit();
			}
		}
	}
}
