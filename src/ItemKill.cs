/*
 * Trigger hazard for passenger mode. When the CharacterMode collider of a living player enters,
 * StateDeath picks the outcome. The player is killed or stopped, the matching aggregator event is
 * raised, a sound may play and the failure goes to analytics. Every kind except AwayDepo acts only
 * while the player is off a train. TimerDeath does not kill: it raises the countdown event and
 * panics passengers.
 */
using UnityEngine;
public class ItemKill : MonoBehaviour
{

    /// <summary>
    /// The default branch further down is reached only for a value outside these five members.
    /// </summary>
    public enum TypeDeath
    {
        TrainKill,
        AmperageKill,
        AwayStation,
        TimerDeath,
        AwayDepo
    }

    public TypeDeath StateDeath;
    bool Checked;

    void OnTriggerEnter(Collider col)
    {
        // Checked is set only by an entry that takes effect, off a train or, for the depot, on one
        // too, so each hazard reacts once; passing it while riding a train leaves it armed.
        if (col.gameObject.CompareTag("CharacterMode") && !Checked)
        {
            Checked = StateDeath == TypeDeath.AwayDepo || col.gameObject.GetComponent<FPSController>().currentTrain == null;
            if (!col.gameObject.GetComponent<PlayerPassanger>().isDead)
            {
                switch (StateDeath)
                {
                    case TypeDeath.TrainKill:
                        if (col.gameObject.GetComponent<FPSController>().currentTrain == null)
                        {
                            // True releases the rigidbody to fall under gravity. The away cases
                            // pass false and only disable movement.
                            col.gameObject.GetComponent<PlayerPassanger>().DeadPlayer(true);
                            EventAgregator.Invoke("DeathTrainKill");
                            SoundPlayer.Instance.Play("impact_body", 1);
                            AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad, "TrainKill");
                        }
                        break;
                    case TypeDeath.AmperageKill:
                        if (col.gameObject.GetComponent<FPSController>().currentTrain == null)
                        {
                            col.gameObject.GetComponent<PlayerPassanger>().DeadPlayer(true);
                            EventAgregator.Invoke("DeathAmperage");
                            SoundPlayer.Instance.Play("impact_electro", 1);
                            AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad, "Amperage");
                        }
                        break;
                    case TypeDeath.AwayStation:
                        if (col.gameObject.GetComponent<FPSController>().currentTrain == null)
                        {
                            col.gameObject.GetComponent<PlayerPassanger>().DeadPlayer(false);
                            EventAgregator.Invoke("AwayGameOver");
                            AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad, "AwayStation");
                        }
                        break;
                    case TypeDeath.TimerDeath:
                        if (col.gameObject.GetComponent<FPSController>().currentTrain == null)
                        {
                            // No DeadPlayer call here: the player stays alive, and the TimerDeath
                            // listener ends the game after its own delay.
                            EventAgregator.Invoke("TimerDeath");
                            EventAgregator.Invoke("PassangersPanic");
                        }
                        break;
                    case TypeDeath.AwayDepo:
                        // There is no train check here, so leaving toward the depot ends the game
                        // even while riding a train.
                        col.gameObject.GetComponent<PlayerPassanger>().DeadPlayer(false);
                        EventAgregator.Invoke("AwayGameOver");
                        AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad, "AwayDepo");
                        break;
                    default:
                        col.gameObject.GetComponent<PlayerPassanger>().DeadPlayer(true);
                        EventAgregator.Invoke("AwayGameOver");
                        AnalyticsGame.SessionPassangerLevelFail((int)Time.timeSinceLevelLoad,"Error");
                        break;
                }
            }
        }
    }
}
