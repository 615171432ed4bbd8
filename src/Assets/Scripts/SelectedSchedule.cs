/*
 * Puts a chosen schedule on the calendar: the object is renamed for its week, parented and moved
 * to that week's cell, and given a sprite from its type's folder.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カレンダーに置く選択済みスケジュール
/// </summary>
public class SelectedSchedule : MonoBehaviour {

	// 選んだスケジュールを週の枠に表示
	public void SetSelectSchedule(ScheduleData.Param param, int week)
	{
		this.name = "selectedWeek" + week;
		this.transform.SetParent(GameObject.Find("selectedSchedule").transform, false);
		// Weeks count from zero but cell names start at 01, so week 0 goes to calendar_01.
		this.transform.position = GameObject.Find("calendar_0" + (week + 1)).transform.position;

		string dirName = string.Empty;
		if(param.type == 0) dirName = Constant.ICON_SCHEDULE_JOB_DIR;
		else if(param.type == 1) dirName = Constant.ICON_SCHEDULE_LESSON_DIR;
		else dirName = Constant.ICON_SCHEDULE_REST_DIR;
		this.GetComponent<Image>().sprite = Resources.Load<Sprite>(dirName + param.icon);
	}
}
