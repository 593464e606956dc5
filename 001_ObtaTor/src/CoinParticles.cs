using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Coins that fly to the coin counter. There is no coin art, so each coin only waits for its
/// flight time before it arrives.
/// </summary>
public static class CoinParticles {
    const float FLIGHT_TIME = 0.3f;

    public static void SpawnCoinParticleWorld(Vector3 target, float flightAccel, Action onArrive, bool rewarded) {
        DOVirtual.DelayedCall(FLIGHT_TIME / flightAccel, () => onArrive());
    }

    public static void SpawnCoinParticleUI(RectTransform from, float scale, Action onArrive, bool inbounds = false) {
        DOVirtual.DelayedCall(FLIGHT_TIME, () => onArrive());
    }
}
