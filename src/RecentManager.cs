/*
 * Recent-calls sub panel that uses the base hide-and-restore behavior unchanged.
 */
using UnityEngine;

using pororo;

public class RecentManager : ContactsSubManager {
}
