// PresenceBoard 在席一覧のコンテキストメニュー (Internet Explorer)
// scheduleListContextMenu, strFookFunc は CtrlMenu が出力する

function ShowContextMenu()
{
	var menu = scheduleListContextMenu;
	menu.style.left = document.body.scrollLeft + event.clientX;
	menu.style.top = document.body.scrollTop + event.clientY;
	menu.style.visibility = "visible";
	event.cancelBubble = true;
}

function HideContextMenu()
{
	scheduleListContextMenu.style.visibility = "hidden";
}

document.onclick = HideContextMenu;

function FookMenuEvent(cellId)
{
	HideContextMenu();
	eval(strFookFunc.replace("%%%CLIENT_VALUE%%%", cellId + ":" + ScheduleList.selEmpID.value));
}

function ShowDetail()
{
	HideContextMenu();
	var m = location.search.match(/OrganizationID=([^&]*)/);
	subWin = window.open("EmployeeInfoForm.aspx?EmpID=" + ScheduleList.selEmpID.value + "&OrganizationID=" + (m != null ? m[1] : ""),
		"PBSub", "width=700,height=650,scrollbars=yes,resizable=yes,status=yes");
}

function ShowSchedule(server)
{
	HideContextMenu();
	subWin = window.open("https://" + server + "/exchange/" + ScheduleList.selEmpID.value + "/Calendar",
		"PBSchedule", "width=800,height=600,scrollbars=yes,resizable=yes");
}
