/*
 * Holds three live counters for a level (regular enemies, bosses, and both combined) that spawners
 * and death handlers change by signed deltas. The Set methods add their argument rather than
 * assign it, so passing -1 records a death.
 */
using UnityEngine;

public class CountEnemy : MonoBehaviour
{
    private int countEnemy;
    private int countBoss;
    private int countBossAndEnemy;
    private void Awake()
    {
        countEnemy = 0;
        countBoss = 0;
        countBossAndEnemy = 0;
    }
    public void SetBossAndEnemy(int i)
    {
        countBossAndEnemy += i;
    }
    public int GetBossAndEnemy()
    {
        return countBossAndEnemy;
    }
    public void SetBoss(int i)
    {
        countBoss += i;
    }
    public int GetBoss()
    {
        return countBoss;
    }
    public void SetEnemy(int i)
    {
        countEnemy += i;
    }
    public int GetEnemy()
    {
        return countEnemy;
    }

}
