/*
 * Declares two serializable enums next to a MonoBehaviour that has no members.
 */
using System;
using UnityEngine;

[Serializable]
public enum FeatureType
{
    Mountains,
    Hills,
    Plateaus,
}

[Serializable]
public enum delays
{
    None,
    Normal,
    Many,
}

[Serializable]
public class TerrainToolkitEnums : MonoBehaviour
{
}
