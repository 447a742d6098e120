using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Challenge ids, equal to the challenge index 0..5.
    /// </summary>
    public enum ChallengeType
    {
        CT_FAST,
        CT_POW,
        CT_HOT,
        CT_RECEPTION,
        CT_INTERCEPT,
        CT_TURBO
    }
}
