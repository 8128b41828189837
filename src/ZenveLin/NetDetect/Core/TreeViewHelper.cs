/*
 * TreeViewInfo groups problem, risk and confirmed string lists, and TreeViewContainer holds one
 * such group for false results and one for true.
 */
using System.Collections.Generic;

namespace ZenveLin.NetDetect.Core {
    public class TreeViewInfo {
        public List<string> ProblemList;
        public List<string> RiskList;
        public List<string> ConfirmedList;
    }
    public class TreeViewContainer {

        //显示在TreeView的检测状况
        public TreeViewInfo FalseInfo;

        public TreeViewInfo TrueInfo;

        public void AddFalseInfo() {
        }
    }
}
