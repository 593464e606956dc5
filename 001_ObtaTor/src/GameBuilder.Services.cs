using UnityEngine;

/// <summary>
/// The store and ad panels.
/// </summary>
public partial class GameBuilder
{
    private void ServicePanels(Transform canvas, UIDirector director)
    {
    }
}
