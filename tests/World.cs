using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Velvomex.Renrevel.Game;

/// <summary>
/// Starts each test from a fresh world: the engine stand-in reset, the game's static state (events, singletons,
/// remote settings) back to how the program starts, then the example's scene.
/// </summary>
public static class World
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(GameController).Assembly.GetTypes()
        .Where(t => t.Namespace == null || t.Namespace.StartsWith("Velvomex"))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericTypeDefinition)
        .Select(f => (f, f.FieldType.IsValueType || f.FieldType == typeof(string) ? f.GetValue(null)
            : f.FieldType.IsArray ? ((Array)f.GetValue(null))?.Clone() : null)).ToList();

    public static void Reset()
    {
        Engine.Reset();
        foreach (var (field, value) in statics)
        {
            if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(field.FieldType))
                field.SetValue(null, Activator.CreateInstance(field.FieldType));
            else if (value is Array array)
                field.SetValue(null, array.Clone());
            else if (field.FieldType.IsValueType || value != null || !field.FieldType.IsGenericType || typeof(Delegate).IsAssignableFrom(field.FieldType))
                field.SetValue(null, value);
        }
    }

    /// <summary>Fresh world with a returning player's save; `save` adjusts it before the scene loads.</summary>
    public static Scene Start(Action save = null, bool returning = true)
    {
        Reset();
        if (returning) Scene.SaveReturningPlayer();
        save?.Invoke();
        var scene = Scene.Build();
        Engine.Step();
        return scene;
    }

    public static T Private<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
}
