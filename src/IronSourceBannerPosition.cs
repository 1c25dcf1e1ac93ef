/*
 * Sets TOP to 1 and BOTTOM to 2 explicitly, so default(IronSourceBannerPosition), which is 0,
 * matches neither member.
 */
using UnityEngine;

public enum IronSourceBannerPosition
{
    TOP=1,
    BOTTOM=2
}
