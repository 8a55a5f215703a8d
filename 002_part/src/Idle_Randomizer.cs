/*
 * Empty animator state behaviour; it adds nothing to states using it.
 */
using UnityEngine;

public class Idle_Randomizer : StateMachineBehaviour {

    
}
