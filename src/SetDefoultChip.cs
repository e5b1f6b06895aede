/*
 * Two-state flag for the default chip: none or set.
 */
using UnityEngine;

public enum SetDefoultChip
{
    none,
    set
}
