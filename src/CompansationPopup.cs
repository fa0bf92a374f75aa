/*
 * Popup that, on Start, loads its background and shows a month/day label cut from
 * AppData.SystemDate. SystemDate must hold at least eight characters, with the month at index 4
 * and the day at index 6, because characters 4-5 and 6-7 are joined with a slash.
 */
using UnityEngine;

public class CompansationPopup : CommonPopup {

    public UITexture compansationImg;
    public UILabel daysCheck;


    private void Start() {
        SetBackground();
        SetDayCheck();
    }

    private void SetBackground() {
        SetBackground("pop_character_3.png");
    }

    private void SetDayCheck() {

        string joinDate = AppData.Instance.SystemDate; 
        string month = joinDate.Substring(4, 2);
        int date = AppData.Instance.JoinPoint;
        daysCheck.text = joinDate.Substring(4, 2) + "/" + joinDate.Substring(6, 2);
    }

    private void SetCompansationImg() {
        
    }

    private void CompanReward() {
        Debug.Log("TODO : CompanReward ");
    }
    
}
