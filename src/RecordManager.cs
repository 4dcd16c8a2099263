/*
 * Builds a two-tab statistics screen: a record tab with play time, logins, cleared stages and
 * endless score, and a trophy tab of milestone rows drawn bright once reached and faded otherwise.
 * Rows are cloned from a template per tab and stacked downward. Each tab's drag collider is
 * stretched by its row count so the list can be scrolled. recordWindowFlag picks both the visible
 * tab and the collider a resize touches, so Start builds trophies before selecting the record tab
 * and record rows after it. The first record row is refreshed every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RecordManager : MonoBehaviour {

    /// <summary>
    /// Scratch vector shared by the layout and resize steps; it is always assigned before it is
    /// read.
    /// </summary>
    private Vector3 tempVec;

    public Camera draggableCamera;

    public GameObject recordTabFilter;
    public GameObject trophyTabFilter;

    public GameObject recordWindow;
    public GameObject trophyWindow;

    /// <summary>
    /// True while the record tab is shown. It starts false, and UpdateCameraDragColliderHeight
    /// reads it to choose which collider to resize.
    /// </summary>
    private bool recordWindowFlag;

    public RecordIndex recordIndexOriginal;
    public float recordIndexHeight;

    public TrophyIndex trophyIndexOriginal;
    public float trophyIndexHeight;

    public UIDragCamera cameraDragCollider_record;
    public UIDragCamera cameraDragCollider_trophy;
    /// <summary>
    /// Captured once from the record collider and used as the base height for both colliders.
    /// </summary>
    private float cameraDragColliderDefHeight;

    // record
    private List<RecordIndex> recordIndexList = new List<RecordIndex>();

    // trophy
    private List<TrophyIndex> trophyIndexList = new List<TrophyIndex>();

    //################################
    // MonoBehaviour
    //################################

    void Start() {
        // Must run first so the base is read before any resize changes the record collider's
        // scale.
        InitCameraDragCollider();
        // Runs before the record tab is selected, so the resize inside it targets the trophy
        // collider.
        InitTrophy();
        InitTab();
        // Runs after InitTab has set recordWindowFlag, so this resize targets the record collider.
        InitRecord();
    }

    void Update() {
        UpdateRecord();
    }

    private void InitTab() {
        SwitchTab("Record");
    }

    private void SwitchTab(string tabName) {
        // The camera is reset even when an early return below fires, so picking the current tab
        // again still moves the view back to its origin.
        this.draggableCamera.transform.localPosition = Vector3.zero;

        // A name that matches no case leaves the flag unchanged and just reapplies the current
        // tab's state below.
        switch (tabName) {
            case "Record":
                if (this.recordWindowFlag)
                    return;
                this.recordWindowFlag = true;
                break;

            case "Trophy":
                if (!this.recordWindowFlag)
                    return;
                this.recordWindowFlag = false;
                break;
        }


        // The selected tab's filter is hidden and the other tab's filter shown; SetActive is only
        // called when the state differs.
        if (this.recordWindowFlag) {
            if (this.recordTabFilter.activeSelf)
                this.recordTabFilter.SetActive(false);
            if (!this.trophyTabFilter.activeSelf)
                this.trophyTabFilter.SetActive(true);
        }
        else {
            if (!this.recordTabFilter.activeSelf)
                this.recordTabFilter.SetActive(true);
            if (this.trophyTabFilter.activeSelf)
                this.trophyTabFilter.SetActive(false);
        }

        // Only the selected tab's window stays active.
        if (!this.recordWindowFlag) {
            if (this.recordWindow.activeSelf)
                this.recordWindow.SetActive(false);
            if (!this.trophyWindow.activeSelf)
                this.trophyWindow.SetActive(true);
        }
        else {
            if (!this.recordWindow.activeSelf)
                this.recordWindow.SetActive(true);
            if (this.trophyWindow.activeSelf)
                this.trophyWindow.SetActive(false);
        }

    }

    #region RecordWindow

    private void InitRecord() {

        // The template is activated so that the clones start active, then hidden again once every
        // row exists.
        if (!this.recordIndexOriginal.gameObject.activeSelf)
            this.recordIndexOriginal.gameObject.SetActive(true);

        // This row must be added first, since UpdateRecord rewrites index 0. The cast drops
        // fractional seconds, e.g. 3725.8 becomes 3725 and prints as 01:02:05.
        this.AddRecordIndex("Play time", TimeSpan.FromSeconds((int)SaveData.instance.data.playTime).ToString());
        this.AddRecordIndex("Logins", SaveData.instance.data.loginTotal.ToString());
        // Cleared stages are counted as the number of entries in stageStars.
        this.AddRecordIndex("Clear stage", SaveData.instance.data.stageStars.Count.ToString());
        this.AddRecordIndex("Endless score", SaveData.instance.data.endressScore.ToString());

        if (this.recordIndexOriginal.gameObject.activeSelf)
            this.recordIndexOriginal.gameObject.SetActive(false);

        // Rows stack downward from the template's y, e.g. template y 0 and height 40 put the four
        // rows at 0, -40, -80 and -120.
        for (int i = 0, l = this.recordIndexList.Count; i < l; i++) {
            tempVec = recordIndexList[i].transform.localPosition;
            tempVec.y = this.recordIndexOriginal.transform.localPosition.y - (i * this.recordIndexHeight);
            recordIndexList[i].transform.localPosition  = tempVec;
        }

        this.UpdateCameraDragColliderHeight(this.recordIndexList.Count);

    }

    private void UpdateRecord() {
        // Shows MainManager's running total rather than the saved value used when the row was
        // built; Start fills the list before the first Update.
        this.recordIndexList[0].valueText.text = TimeSpan.FromSeconds((int)MainManager.instance.playTimeTotal).ToString();
    }

    private void AddRecordIndex(string titleText, string valueText) {

        GameObject go = Instantiate(this.recordIndexOriginal.gameObject);

        RecordIndex recordIndex = go.GetComponent<RecordIndex>();

        recordIndex.transform.parent = this.recordIndexOriginal.transform.parent;
        // Assigning transform.parent keeps the world position, so local position and scale are
        // copied from the template after reparenting.
        recordIndex.transform.localPosition = this.recordIndexOriginal.transform.localPosition;
        recordIndex.transform.localScale = this.recordIndexOriginal.transform.localScale;

        recordIndex.titleText.text = titleText;
        recordIndex.valueText.text = valueText;

        // List order is display order, because the layout loop positions rows by index.
        this.recordIndexList.Add(recordIndex);
    }

    #endregion

    #region TrophyWindow

    private void InitTrophy() {
        if (!this.trophyIndexOriginal.gameObject.activeSelf)
            this.trophyIndexOriginal.gameObject.SetActive(true);

        // Play time is in seconds, so each threshold is the hour count times 3600, e.g. 10 hours
        // is 36000.
        AddTrophyIndex("1 hour play", SaveData.instance.data.playTime >= 3600);
        AddTrophyIndex("3 hour play", SaveData.instance.data.playTime >= 10800);
        AddTrophyIndex("5 hour play", SaveData.instance.data.playTime >= 18000);
        AddTrophyIndex("7 hour play", SaveData.instance.data.playTime >= 25200);
        AddTrophyIndex("10 hour play", SaveData.instance.data.playTime >= 36000);
        AddTrophyIndex("15 hour play", SaveData.instance.data.playTime >= 54000);
        AddTrophyIndex("20 hour play", SaveData.instance.data.playTime >= 72000);
        AddTrophyIndex("30 hour play", SaveData.instance.data.playTime >= 108000);
        AddTrophyIndex("40 hour play", SaveData.instance.data.playTime >= 144000);
        AddTrophyIndex("50 hour play", SaveData.instance.data.playTime >= 180000);
        AddTrophyIndex("60 hour play", SaveData.instance.data.playTime >= 216000);
        AddTrophyIndex("75 hour play", SaveData.instance.data.playTime >= 270000);
        AddTrophyIndex("100 hour play", SaveData.instance.data.playTime >= 360000);
        AddTrophyIndex("150 hour play", SaveData.instance.data.playTime >= 540000);
        AddTrophyIndex("300 hour play", SaveData.instance.data.playTime >= 1080000);

        // Fifteen rows each for play time, logins and cleared stages give 45 trophy rows, shown in
        // the order added.
        AddTrophyIndex("3 logins", SaveData.instance.data.loginTotal >= 3);
        AddTrophyIndex("5 logins", SaveData.instance.data.loginTotal >= 5);
        AddTrophyIndex("10 logins", SaveData.instance.data.loginTotal >= 10);
        AddTrophyIndex("20 logins", SaveData.instance.data.loginTotal >= 20);
        AddTrophyIndex("30 logins", SaveData.instance.data.loginTotal >= 30);
        AddTrophyIndex("50 logins", SaveData.instance.data.loginTotal >= 50);
        AddTrophyIndex("100 logins", SaveData.instance.data.loginTotal >= 100);
        AddTrophyIndex("150 logins", SaveData.instance.data.loginTotal >= 150);
        AddTrophyIndex("200 logins", SaveData.instance.data.loginTotal >= 200);
        AddTrophyIndex("300 logins", SaveData.instance.data.loginTotal >= 300);
        AddTrophyIndex("400 logins", SaveData.instance.data.loginTotal >= 400);
        AddTrophyIndex("500 logins", SaveData.instance.data.loginTotal >= 500);
        AddTrophyIndex("600 logins", SaveData.instance.data.loginTotal >= 600);
        AddTrophyIndex("750 logins", SaveData.instance.data.loginTotal >= 750);
        AddTrophyIndex("1000 logins", SaveData.instance.data.loginTotal >= 1000);

        // Uses the same stageStars count as the record tab's cleared-stage row.
        AddTrophyIndex("3 stage clear", SaveData.instance.data.stageStars.Count >= 3);
        AddTrophyIndex("5 stage clear", SaveData.instance.data.stageStars.Count >= 5);
        AddTrophyIndex("10 stage clear", SaveData.instance.data.stageStars.Count >= 10);
        AddTrophyIndex("15 stage clear", SaveData.instance.data.stageStars.Count >= 15);
        AddTrophyIndex("20 stage clear", SaveData.instance.data.stageStars.Count >= 20);
        AddTrophyIndex("30 stage clear", SaveData.instance.data.stageStars.Count >= 30);
        AddTrophyIndex("40 stage clear", SaveData.instance.data.stageStars.Count >= 40);
        AddTrophyIndex("50 stage clear", SaveData.instance.data.stageStars.Count >= 50);
        AddTrophyIndex("60 stage clear", SaveData.instance.data.stageStars.Count >= 60);
        AddTrophyIndex("70 stage clear", SaveData.instance.data.stageStars.Count >= 70);
        AddTrophyIndex("80 stage clear", SaveData.instance.data.stageStars.Count >= 80);
        AddTrophyIndex("100 stage clear", SaveData.instance.data.stageStars.Count >= 100);
        AddTrophyIndex("110 stage clear", SaveData.instance.data.stageStars.Count >= 110);
        AddTrophyIndex("120 stage clear", SaveData.instance.data.stageStars.Count >= 120);
        AddTrophyIndex("150 stage clear", SaveData.instance.data.stageStars.Count >= 150);




        if (this.trophyIndexOriginal.gameObject.activeSelf)
            this.trophyIndexOriginal.gameObject.SetActive(false);

        // Same downward stacking as the record rows, using trophyIndexHeight as the spacing.
        for (int i = 0, l = this.trophyIndexList.Count; i < l; i++) {
            tempVec = trophyIndexList[i].transform.localPosition;
            tempVec.y = this.trophyIndexOriginal.transform.localPosition.y - (i * this.trophyIndexHeight);
            trophyIndexList[i].transform.localPosition = tempVec;
        }

        // Runs while recordWindowFlag is still false, so the trophy collider grows by 45 rows.
        this.UpdateCameraDragColliderHeight(this.trophyIndexList.Count);
    }

    private void AddTrophyIndex(string titleText, bool trophyFlag) {
        GameObject go = Instantiate(this.trophyIndexOriginal.gameObject);

        TrophyIndex trophyIndex = go.GetComponent<TrophyIndex>();

        trophyIndex.transform.parent = this.trophyIndexOriginal.transform.parent;
        trophyIndex.transform.localPosition = this.trophyIndexOriginal.transform.localPosition;
        trophyIndex.transform.localScale = this.trophyIndexOriginal.transform.localScale;

        trophyIndex.titleText.text = titleText;
        // Reached trophies keep full white; others get white at 30% alpha so they appear faded.
        trophyIndex.trophy.color = (trophyFlag) ? Color.white : new Color(1,1,1,0.3f);

        this.trophyIndexList.Add(trophyIndex);
    }

    #endregion

    private void InitCameraDragCollider() {
        // Only the record collider's scale is read; the trophy collider is also grown from this
        // same base.
        this.cameraDragColliderDefHeight = this.cameraDragCollider_record.transform.localScale.y;
    }

    /// <summary>
    /// The new y scale is base plus row count times the template's y scale, e.g. base 2, 45 trophy
    /// rows and template scale 1 give 47. The row spacing fields play no part here.
    /// </summary>
    private void UpdateCameraDragColliderHeight(int indexCount) {

        if (this.recordWindowFlag) {
            tempVec = this.cameraDragCollider_record.transform.localScale;
            tempVec.y = this.cameraDragColliderDefHeight + (indexCount * this.recordIndexOriginal.transform.localScale.y);
            this.cameraDragCollider_record.transform.localScale = tempVec;
        }
        else {
            tempVec = this.cameraDragCollider_trophy.transform.localScale;
            tempVec.y = this.cameraDragColliderDefHeight + (indexCount * this.trophyIndexOriginal.transform.localScale.y);
            this.cameraDragCollider_trophy.transform.localScale = tempVec;
        }

    }

}
