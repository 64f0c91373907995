/*
 * Lists the run effects, each with a gem modifier, and looks one up by type. The harder effects,
 * such as stronger enemies, less gold and both HardCore effects, get modifiers above 1. The easier
 * ones, free tavern heals, sales and more gold, get modifiers below 1. The first instance is the
 * singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunEffectManager : MonoBehaviour
{
    public static RunEffectManager Instance;

    public List<RunEffectDescription> RunEffects = new List<RunEffectDescription>
    {
        new RunEffectDescription { Type = RunEffectType.EnemyLifeUp, GemModifier = 1.5f },
        new RunEffectDescription { Type = RunEffectType.EnemyAttackUp, GemModifier = 1.5f },
        new RunEffectDescription { Type = RunEffectType.LessGold, GemModifier = 1.2f },
        new RunEffectDescription { Type = RunEffectType.FreeTavernHeal, GemModifier = 0.8f },
        new RunEffectDescription { Type = RunEffectType.Sales, GemModifier = 0.8f },
        new RunEffectDescription { Type = RunEffectType.MoreGold, GemModifier = 0.5f },
        new RunEffectDescription { Type = RunEffectType.HardCore1, GemModifier = 1.5f },
        new RunEffectDescription { Type = RunEffectType.HardCore2, GemModifier = 1.5f },
    };

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public RunEffectDescription GetRunEffectDescription(RunEffectType type)
    {
        // Returns the default when no description has the type.
        return RunEffects.Find(d => d.Type == type);
    }
}
