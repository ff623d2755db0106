// PresenceBoard 共通クライアントスクリプト

var subWin = null;
var selectedRow = null;

// 行の選択表示
function SelectRow(row)
{
	if (selectedRow != null)
	{
		selectedRow.style.backgroundColor = "";
	}
	selectedRow = row;
	row.style.backgroundColor = "#CCDDFF";
}

// サブウィンドウを開く
function OpenSubwindow(url)
{
	subWin = window.open(url, "PBSub", "width=700,height=650,scrollbars=yes,resizable=yes,status=yes");
	subWin.focus();
}

// サブウィンドウを閉じる (ツールバーから)
function closeSubWindow()
{
	try
	{
		if (parent.main.subWin != null && !parent.main.subWin.closed)
		{
			parent.main.subWin.close();
		}
	}
	catch (e)
	{
	}
}

// 同じウィンドウで社員情報の各画面を表示する
function PageShow(path, empId, orgId, mainFrameUrl)
{
	var url = path + "?EmpID=" + empId;
	if (orgId != "")
	{
		url += "&OrganizationID=" + orgId;
	}
	if (mainFrameUrl != "")
	{
		url += "&MainFrameUrl=" + mainFrameUrl;
	}
	location.href = url;
}

// 呼び出し元ウィンドウのメインフレームを表示し直す
// orgQuery は組織IDの後に "&MainFrameUrl=..." が続くことがある
function GetMainURLAndReplace(empId, orgQuery)
{
	var page = "ScheduleList.aspx";
	var m = orgQuery.match(/&MainFrameUrl=([^&]*)/);
	if (m != null)
	{
		page = m[1];
	}
	window.opener.location.replace(page + "?OrganizationID=" + orgQuery + "&EmpID=" + empId + "#" + empId);
}

// わが部署を表示する
function GoMySchedule(empId, orgId)
{
	top.location.href = "Default.aspx?OrganizationID=" + orgId + "&EmpID=" + empId;
}

// 通常モードと管理モードを切り替える
function ChangeApplicationMode(url)
{
	top.location.replace(url);
}

// データベース登録の確認
function DBUpdateMsg()
{
	return confirm("データベースを更新します。よろしいですか？");
}

// 削除の確認
function DeleteMsg()
{
	return confirm("選択した社員を削除します。よろしいですか？");
}

// 入力の文字数 (格納プロシージャのパラメータと同じく文字数で数える)
function myLen(str)
{
	return str.length;
}

// 在席一覧: 社員の行
function ListOnClickEmp(row, empId, mail1, mail2, showMenu)
{
	SelectRow(row);
	document.getElementById("selEmpID").value = empId;
	var m1 = document.getElementById("ContextMenuItemMail1");
	var m2 = document.getElementById("ContextMenuItemMail2");
	if (m1 != null)
	{
		m1.innerHTML = mail1 == "" ? "" : "<a href=\"mailto:" + mail1 + "\">" + mail1 + "</a>";
	}
	if (m2 != null)
	{
		m2.innerHTML = mail2 == "" ? "" : "<a href=\"mailto:" + mail2 + "\">" + mail2 + "</a>";
	}
	if (showMenu && typeof(scheduleListContextMenu) != "undefined")
	{
		ShowContextMenu();
	}
}

function ListOnDblClickEmp(row, empId)
{
	var m = location.search.match(/OrganizationID=([^&]*)/);
	OpenSubwindow("EmployeeInfoForm.aspx?EmpID=" + empId + "&OrganizationID=" + (m != null ? m[1] : ""));
}

// 在席一覧: 下位組織の行
function ListOnClickOrg(row, orgId)
{
	SelectRow(row);
	document.getElementById("selEmpID").value = orgId;
}

function ListOnDblClickOrg(row, orgId)
{
	parent.contents.location.replace("TreeViewForm.aspx?OrganizationID=" + orgId);
	location.replace("ScheduleList.aspx?OrganizationID=" + orgId);
}

// 状況の詳細設定: その他を選んだ時だけ状況を入力でき、予定なしの時は戻り時間を選べない
function OnClickDisplay()
{
	var list = document.getElementsByName("ctrlScheduleEdit$radioCondition");
	var value = "";
	for (var i = 0; i < list.length; i++)
	{
		if (list[i].checked)
		{
			value = list[i].value;
		}
	}
	document.getElementById("ctrlScheduleEdit_txtOtherCondition").disabled = (value != "4");
	document.getElementById("ctrlScheduleEdit_ddlReturnTime").disabled = (value == "予定なし");
}

function OnClickUpdate()
{
	var other = document.getElementById("ctrlScheduleEdit_txtOtherCondition").value;
	var memo = document.getElementById("ctrlScheduleEdit_txtMemo").value;
	if ((other + memo).match(/[<>]/))
	{
		alert("< > は登録できません。");
		return false;
	}
	return true;
}

// 検索結果
function SerachListOnClick(row, empId)
{
	SelectRow(row);
	document.getElementById("selEmpID").value = empId;
}

function SerachListOnDblClick(row, orgId, empId, mainWindow)
{
	if (mainWindow)
	{
		OpenSubwindow("EmployeeInfoForm.aspx?EmpID=" + empId + "&OrganizationID=" + orgId);
	}
	else
	{
		top.location.href = "Default.aspx?OrganizationID=" + orgId + "&EmpID=" + empId;
	}
}

// 部下一覧
function FollowerListOnClick(row)
{
	SelectRow(row);
}

function FollowerListOnDblClick(row, empId)
{
	PageShow("EmployeeInfoForm.aspx", empId, "", "");
}
