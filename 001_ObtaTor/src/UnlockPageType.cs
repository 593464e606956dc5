/*
 * Lists seven unlock page kinds, implicitly numbered Gems = 0 through Challenges = 6.
 */
using System;
using DG.Tweening;
using ObtaTor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Random = System.Random;

public enum UnlockPageType
{
    Gems,
    LuckyBox,
    ChestRoom,
    Random,
    Blocked,
    ComingSoon,
    Challenges
}
