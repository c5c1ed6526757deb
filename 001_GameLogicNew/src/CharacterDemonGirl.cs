/*
 * A panel character relying entirely on CharacterBase for its display.
 */
using UnityEngine;

public class CharacterDemonGirl : CharacterBase {}
