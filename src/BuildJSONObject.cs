/*
 * Plain holder of build metadata strings, with no behavior.
 */
using UnityEngine;

public class BuildJSONObject
{
        public string scmCommitId;
        public string scmBranch;
        public string buildNumber;
        public string buildStartTime;
        public string projectId;
        public string bundleId;
        public string unityVersion;
        public string xcodeVersion;
        public string cloudBuildTargetName;
}
