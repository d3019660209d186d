/*
 * Serializable data holders for stage and endless play. StageData holds each stage's goal, frame
 * interval, and per-round movement and direction schedules. StageJson and EndlessJson hold lists
 * of definition objects whose direction is a string and whose slow rounds are a list of round
 * numbers. The two analytics classes are flat records of timing, hit and ball-type values. There
 * is no behaviour here; every default comes from a field initializer.
 */
using System;
using System.Collections.Generic;
using GameAnalyticsSDK;
using LitJson;
using Stores;
using UnityEngine;
using UnityEngine.UI;
using CitrusFramework;
using PingPongVer5.StageMode;
using Firebase;
using Firebase.Analytics;
using UnityEngine.Purchasing;
using Search = CitrusFramework.Search;

/// <summary>
/// Ties a round number to the movement part and movement type used in that round.
/// </summary>
[System.Serializable]
public class MovementControl
{
    public int Round;
    public MovementPart MovementPart;
    public MovementType MoventType;
}
/// <summary>
/// Ties a round number to a side; IsLeft false means the other side.
/// </summary>
[System.Serializable]
public class DirectionControl
{
    public int Round;
    public bool IsLeft;
}
[System.Serializable]
public class StageData
{
    public List<MovementControl> MoventControl = new List<MovementControl>();
    public List<DirectionControl> DirectionControl = new List<DirectionControl>();
    public int StageOrder = 0;
    public int Goal;
    public float FrameInterval;
}

[System.Serializable]
public class StageJson
{
    public List<StageJsonObj> StageJsonObjs = new List<StageJsonObj>();
}

[System.Serializable]
public class StageJsonObj
{
    public int Order = 0;
    public int Goal = 0;
    public string Direction = string.Empty;
    public List<int> SlowRound = new List<int>();
    /// <summary>
    /// Start and end intervals both default to 0.07, so a definition that sets neither keeps one
    /// constant interval.
    /// </summary>
    public float StartFrameInterval = 0.07f;
    public float EndFrameInterval = 0.07f;
    public string EnemyName = string.Empty;
}

[System.Serializable]
public class EndlessJson
{
    public List<EndlessJsonObj> EndlessJsonObjes = new List<EndlessJsonObj>();
}

[System.Serializable]
public class EndlessJsonObj
{
    public string Difficulty = string.Empty;
    public string Direction = string.Empty;
    public List<int> SlowRound = new List<int>();
}

[System.Serializable]
public class EndlessSetsDataObj
{
    public bool IsFromLeft = false;
    public MovementType MovementType = MovementType.Normal;
}

[System.Serializable]
public class StageModeAnalyticData
{
    public int Goal = 0;
    public float Time = 0f;
    public float FrameInterval = 0f;
    /// <summary>
    /// The three hit-frame fields start at -1, so a record with no hit keeps -1 and can be told
    /// apart from a real frame value.
    /// </summary>
    public float HitFrame = -1f;
    public float HitStartFrame = -1f;
    public float HitEndFrame = -1f;
    public bool IsWrongSide = false;
    public bool IsDidntSwing = false;
    public int SweetSpotCount = 0;
    public int AlreadyHitCount = 0;
    public int Level = 0;
    public string DeadAt = string.Empty;
    public string PrevBallType = string.Empty;
    public string CurBallType = string.Empty;
}

[System.Serializable]
public class EndlessModeAnalyticsData
{
    public int RetryTime = 0;
    public int Score = 0;
    public float Time = 0f;
    public float FrameInterval = 0f;
    /// <summary>
    /// These hit fields have no initializer, so unlike the stage record they default to 0 when no
    /// hit is written.
    /// </summary>
    public float HitFrame;
    public float HitStartFrame;
    public float HitEndFrame;
    public bool IsWrongSide = false;
    public string PrevBallType = string.Empty;
    public string CurBallType = string.Empty;
}
