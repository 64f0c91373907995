/*
 * Start, a coroutine, spawns one EnemyView per monster in Datas, half a second apart, each
 * wrapping the monster in a new design object and an EnemyData tagged with the set's enemy type;
 * afterwards every monster object is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CreateVideoScene : MonoBehaviour
{

    public Transform EnemyPosition;
    public StatsData Datas;

    IEnumerator Start()
    {
        if (Datas.Monsters.Count > 0)
        {
            foreach (UnitData unitData in Datas.Monsters)
            {
                EnemyData Enemy = new EnemyData();
                EnemyView enemyView = Instantiate(DataManager.Instance.EnemyPrefab);
                GameObject monsterDesign = DataManager.Instance.GetMonsterDesign(unitData.Monster, new Vector3(6, 0, 0), Vector3.one);

                // Passing false keeps the monster's local transform values, and the design needs
                // at least two children.
                unitData.Monster.transform.SetParent(monsterDesign.transform.GetChild(1), false);

                Enemy.m_unitLook = monsterDesign;
                Enemy.Monster = unitData.Monster;
                Enemy.TypeEnemy = Datas.Type;
                Enemy.Parents.Clear();

                enemyView.SetData(Enemy,this);
            
                yield return new WaitForSeconds(0.5f);

            }


            foreach (UnitData mon in Datas.Monsters)
            {
                mon.Monster.gameObject.SetActive(false);
            }
        }
    }
}
