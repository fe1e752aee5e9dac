using System;

namespace plugin
{
    public partial class ClassMatrix
    {
        public double FuzzyIsMatrix(double[,] A, int m, int n) { throw new NotImplementedException("issue 4"); }
        public void FuzzyResidual(double[,] A, int m, int n, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public int FuzzyProperty(double[,] A, int n) { throw new NotImplementedException("issue 4"); }
        public void FuzzyIntersection(double[,] A, double[,] B, int m, int n, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public void FuzzyUnion(double[,] A, double[,] B, int m, int n, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public void FuzzyMul(double[,] A, double[,] B, int m, int n, int p, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public void FuzzyCut(double[,] A, int m, int n, double r, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public bool FuzzySolve(double[,] A, double[,] B, int m, int n, int p, ref double[,] ret) { throw new NotImplementedException("issue 4"); }
        public double FuzzyAmbiguity(double[,] A, int m, int n) { throw new NotImplementedException("issue 4"); }
        public double FuzzyAmbiguity2(double[,] A, int m, int n) { throw new NotImplementedException("issue 4"); }
        public double FuzzyDistance(double[,] A, double[,] B, int m, int n, double p, double[,] C) { throw new NotImplementedException("issue 4"); }
        public double FuzzyClose(double[,] A, double[,] B, int i, int j) { throw new NotImplementedException("issue 4"); }
        public double FuzzyClose2(double[,] A, double[,] B, int i, int j) { throw new NotImplementedException("issue 4"); }
        public double FuzzyClose4(double[,] A, double[,] B, int i, int j) { throw new NotImplementedException("issue 4"); }
        public double FuzzyClose8(double[,] A, double[,] B, int i, int j) { throw new NotImplementedException("issue 4"); }
    }
}
