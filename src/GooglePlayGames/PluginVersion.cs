using System;

namespace GooglePlayGames
{
/**
 * Version of the Play Games plugin. Making changes to the plugin? Increment
 * this!
 * <p>
 * You see, the most annoying thing about having a centrally-hosted .unitypackage
 * file is that it's not updated on the user's machine when they import it. (When
 * you have your distribution on the Asset Store, this is not an issue because the
 * user gets an update notification.) So, to enforce version updates, we have this here
 * mechanism.
 * <p>
 * The idea is that the plugin version requires a specific minimum version of the
 * Android library .aar. So, when the plugin is updated, it will likely have to contain
 * an updated .aar, since it's likely that they will be out of step (one will implement
 * a feature that the other one requires). But a user can conceivably cause the Unity
 * project to get into an inconsistent state by importing the .unitypackage, then updating
 * to a new version of the .aar, but not the plugin, causing the project to only partly work.
 * <p>
 * To prevent this, the plugin will refuse to work if it detects a version of the
 * .aar that is older than the minimum required by the plugin. To make this possible,
 * the version number and code of the .aar have to be available to every Unity client
 * (including non-Android clients and WebPlayer). That's the purpose of this class:
 * it's accessible from every single client. Whenever you update it, remember
 * that you must need to change the minimum .aar version so that out-of-date .aars
 * are rejected.
 * <p>
 * Naturally, when you update this, you will need to remember to UPDATE THE CHANGELOG.txt!
 */
public class PluginVersion {
    /** Version name: the human-readable version number of the plugin. */
    public const String VersionString = "0.9.15";

    /** Version number: integer that always increases monotonically. */
    public const int VersionInt = 2325;

    /** Short alphanumeric identifier for this version of the plugin. */
    public const String VersionKey = VersionKeyU5;

    /** Short alphanumeric identifier for this version of the plugin for C++. */
    public const String VersionKeyCPP = "00911";

    /** Short alphanumeric identifier for this version of the plugin for U5. */
    public const String VersionKeyU5 = "00915";

    /// <summary>
    /// Kept beside the version numbers so every client can read it. When VersionInt or VersionKey
    /// is raised for a change that needs a newer Android library, raise this minimum too, so that
    /// older libraries are refused.
    /// </summary>
    public const int MinGmsCoreVersionCode = 0;
}
}
