/*
 * Subclass of StrikeController that adds no members and behaves exactly as its base.
 */
using UnityEngine;

public class AIStrikeController : StrikeController
{
}
