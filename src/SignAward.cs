/*
 * Holds one sign-in award: its date, award type, amount and receive status; by default it is dated
 * today at local midnight, with no award and status DontFinish.
 */
using UnityEngine;
using System;

public class SignAward
{
    public DateTime datetime;
    public AwardType awardType;
    public int awardNum;
    public RecieveStatu recieveStatu;

    public SignAward()
    {
        datetime = DateTime.Today;
        awardType = AwardType.None;
        awardNum = 0;
        recieveStatu = RecieveStatu.DontFinish;
    }

    public SignAward(DateTime datetime, AwardType awardType, int awardNum , RecieveStatu recieveStatu)
    {
        this.datetime = datetime;
        this.awardType = awardType;
        this.awardNum = awardNum;
        this.recieveStatu = recieveStatu;
    }
}
