/*
 * Adds nothing to SSTutorialController; all behaviour comes from that base.
 */
using UnityEngine;

public class TutorialController : SSTutorialController {
}
