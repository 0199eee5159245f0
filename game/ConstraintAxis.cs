/*
 * Names the three axes X, Y and Z as a serializable enum.
 */
using UnityEngine;

[System.Serializable]
public enum ConstraintAxis { X, Y, Z };
