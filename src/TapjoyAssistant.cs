/*
 * Cycles through the serialized placements through TJManager.system, requesting any that are not
 * yet available and raising onPlacementAvailable when a request succeeds. Start waits until
 * TJManager.system is set. It stops there when that system is a dummy; otherwise it runs an
 * endless loop over the placements.
 */
using System;
using System.Collections;
using UnityEngine;

public class TapjoyAssistant : MonoBehaviour
{
    public static TapjoyAssistant instance { get; private set; }

    private void Awake()
    {
        instance = this;
    }
	
    [SerializeField]
    private string[] placements;
    public static event Action<string> onPlacementAvailable;
    
    void Start ()
    {
        this.StartCoroutine(this.StartCR());
    }

    IEnumerator StartCR()
    {
        while (!TJManager.system)
        {
            yield return null;
        }

        if (TJManager.system.isDummy)
        {
            yield break;
        }

        if (this.placements.Length > 0)
        {
            this.StartCoroutine(this.PlacementCR());
        }

        yield return null;
    }
    
    IEnumerator PlacementCR()
    {
        float successWait = 1;
        float failWait = 60;

        while (true)
        {
            for (int i = 0; i < this.placements.Length; i++)
            {
                float wait = successWait;
                string placement = this.placements[i];
                // After a request, the loop waits until it finishes. It then pauses 1 s after a
                // success or an already available placement, and 60 s after a failure, before
                // moving to the next placement.
                if (!TJManager.system.IsPlacementAvailable(placement))
                {
                    TJManager.system.RequestPlacement(placement, (success, p) =>
                    {
                        // Runs as the request callback and changes the captured wait that the
                        // WaitForSeconds below reads.
                        wait = success ? successWait : failWait;
                        
                        if (success && onPlacementAvailable != null)
                        {
                            onPlacementAvailable(placement);
                        }
                    });

                    while (TJManager.system.isRequestingPlacement)
                    {
                        yield return null;
                    }
                }
                
                yield return new WaitForSeconds(wait);
            }
            

            yield return null;
        }
    }
}
