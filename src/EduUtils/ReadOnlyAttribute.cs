using UnityEngine;

/// <summary>
/// Marks a field shown but not editable in the inspector ([ReadOnly]).
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
}
