/*
 * Pairs each tutorial block in the scene with the code events to invoke on its destruction, as a
 * serializable list.
 */
using System;
using Assets.modules.code_events.Events;
using UnityEngine;

namespace Code.Blocks {
  public class TutorialBlocks : MonoBehaviour {
    [Serializable]
    public class BlockWithEvents {
      public GameObject blockInScene;
      public CodeEvent[] onBlockDestroyed;
    }

    public BlockWithEvents[] blocksWithEvents;
  }
}
