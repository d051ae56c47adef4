/*
 * Setup variant that reports level updates as enabled.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;


public class SetupDigger : Setup {
    public override bool levelUpdatesEnabled { get { return true; } }
}
