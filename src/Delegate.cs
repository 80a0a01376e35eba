/*
 * Shared delegate types for game events, leaderboard and achievement loading, upload and sign-in
 * results, and Android SDK events.
 */
using UnityEngine;

public delegate void GameEvent ();

public delegate void GameEvent<T>(T t);

/// <summary>
/// Unlike the other two GameEvent forms, this one returns a Y value.
/// </summary>
public delegate Y GameEvent<T, Y>(T t);


public delegate void LeaderboardLoad ();

public delegate void AchievementLoad ();

public delegate void UploadLeaderboard(bool success);

public delegate void UploadAchievement(bool success);

public delegate void GameCenterSign(bool success);

public delegate void AndroidSDKGameEvent ();
public delegate void AndroidSDKGameEvent<T> (T obj);
