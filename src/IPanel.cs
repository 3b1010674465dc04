/*
 * Panel contracts: showing and hiding with completion callbacks, and a typed Init for HUD panels.
 */
using System;

public interface IPanel
{
    void Show(Action completeAction);
    void Hide(Action<object> completeAction);
}

public interface IHudPanel<T>
{
    void Init(T initData);
}
