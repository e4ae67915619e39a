// Stand-in for HALCON's HTuple (HalconDotNet), written for this project: a list of values that are
// integers (long), reals (double), strings or handles, with HALCON's element-wise semantics.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    /// <summary>Control tuple: integers, reals, strings and handles.</summary>
    [Serializable]
    public class HTuple
    {
        internal List<object> v = new List<object>();

        public HTuple() { }
        public HTuple(int i) { v.Add((long)i); }
        public HTuple(long l) { v.Add(l); }
        public HTuple(double d) { v.Add(d); }
        public HTuple(float f) { v.Add((double)f); }
        public HTuple(string s) { v.Add(s); }
        public HTuple(bool b) { v.Add(b ? 1L : 0L); }
        public HTuple(IntPtr p) { v.Add(p.ToInt64()); }
        public HTuple(int[] a) { foreach (int x in a) v.Add((long)x); }
        public HTuple(long[] a) { foreach (long x in a) v.Add(x); }
        public HTuple(double[] a) { foreach (double x in a) v.Add(x); }
        public HTuple(float[] a) { foreach (float x in a) v.Add((double)x); }
        public HTuple(string[] a) { foreach (string x in a) v.Add(x); }
        public HTuple(HTuple t) { if (t != null) v.AddRange(t.v); }
        public HTuple(params HTuple[] ts) { foreach (HTuple t in ts) if (t != null) v.AddRange(t.v); }
        internal HTuple(IEnumerable<object> items) { v.AddRange(items); }

        internal static object Norm(object o)
        {
            if (o is int) return (long)(int)o;
            if (o is short) return (long)(short)o;
            if (o is float) return (double)(float)o;
            if (o is bool) return (bool)o ? 1L : 0L;
            if (o is IntPtr) return ((IntPtr)o).ToInt64();
            return o;
        }

        internal object Get(int i)
        {
            if (i < 0 || i >= v.Count) throw new HTupleAccessException("Index out of range (tuple length " + v.Count + ")");
            return v[i];
        }

        internal static bool IsNum(object o) { return o is long || o is double; }
        internal static double ToD(object o)
        {
            if (o is long) return (long)o;
            if (o is double) return (double)o;
            throw new HTupleAccessException("Tuple element is not a number");
        }
        /// <summary>Integer value as the operators read integer parameters: a real counts only when it is whole.</summary>
        internal static long ToL(object o)
        {
            if (o is long) return (long)o;
            if (o is double && (double)o == Math.Floor((double)o) && Math.Abs((double)o) < 9e18) return (long)(double)o;
            throw new HTupleAccessException("Tuple element " + ToS(o) + " is not an integer");
        }
        /// <summary>HTuple.I / L: as in HALCON, only an integer element converts (a real throws).</summary>
        static long Strict(object o)
        {
            if (o is long) return (long)o;
            throw new HTupleAccessException("Tuple element " + ToS(o) + " is not an integer");
        }
        internal static string ToS(object o)
        {
            if (o is string) return (string)o;
            if (o is double) return ((double)o).ToString("R", CultureInfo.InvariantCulture);
            return Convert.ToString(o, CultureInfo.InvariantCulture);
        }

        public int Length { get { return v.Count; } }
        internal object Single() { if (v.Count != 1) throw new HTupleAccessException("Tuple has " + v.Count + " elements, one expected"); return v[0]; }

        public double D { get { return ToD(Single()); } set { v.Clear(); v.Add(value); } }
        public int I { get { return (int)Strict(Single()); } set { v.Clear(); v.Add((long)value); } }
        internal long L { get { return Strict(Single()); } set { v.Clear(); v.Add(value); } }
        public string S { get { object o = Single(); if (!(o is string)) throw new HTupleAccessException("Tuple element is not a string"); return (string)o; } set { v.Clear(); v.Add(value); } }
        public IntPtr IP { get { return new IntPtr(Strict(Single())); } }
        internal object O { get { return Single(); } }

        public double[] ToDArr() { return v.Select(ToD).ToArray(); }
        internal int[] ToIArr() { return v.Select(o => (int)Strict(o)).ToArray(); }
        /// <summary>Indices and integer parameters as the operators read them (whole reals accepted).</summary>
        internal int[] Ints() { return v.Select(o => (int)ToL(o)).ToArray(); }
        public float[] ToFArr() { return v.Select(o => (float)ToD(o)).ToArray(); }
        internal string[] ToSArr() { return v.Select(ToS).ToArray(); }
        internal object[] ToOArr() { return v.ToArray(); }

        public HTuple Clone() { return new HTuple(this); }

        public void Append(HTuple t) { if (t != null) v.AddRange(t.v); }

        /// <summary>Loop condition of HALCON's exported for loops: the end value is included.</summary>
        public bool Continue(HTuple final_value, HTuple increment)
        {
            double step = increment.D;
            return step >= 0 ? D <= final_value.D : D >= final_value.D;
        }

        public HTupleElements this[int index]
        {
            get { return new HTupleElements(this, new[] { index }); }
            set { SetAt(new[] { index }, value.Values()); }
        }

        public HTupleElements this[HTuple indices]
        {
            get { return new HTupleElements(this, indices.Ints()); }
            set { SetAt(indices.Ints(), value.Values()); }
        }

        internal void SetAt(int[] idx, HTuple val)
        {
            if (val.Length != 1 && val.Length != idx.Length)
                throw new HTupleAccessException("Assigning " + val.Length + " values to " + idx.Length + " tuple elements");
            for (int k = 0; k < idx.Length; k++)
            {
                int i = idx[k];
                if (i < 0) throw new HTupleAccessException("Negative tuple index");
                object o = val.Length == 1 ? val.v[0] : val.v[k];
                while (v.Count <= i) v.Add(0L);
                v[i] = o;
            }
        }

        public override string ToString()
        {
            if (v.Count == 1) return v[0] is string ? (string)v[0] : ToS(v[0]);
            return "[" + string.Join(",", v.Select(o => o is string ? "\"" + o + "\"" : ToS(o))) + "]";
        }

        // ---- conversions ----
        public static implicit operator HTuple(int i) { return new HTuple(i); }
        public static implicit operator HTuple(long l) { return new HTuple(l); }
        public static implicit operator HTuple(double d) { return new HTuple(d); }
        public static implicit operator HTuple(float f) { return new HTuple(f); }
        public static implicit operator HTuple(string s) { return new HTuple(s); }
        public static implicit operator HTuple(bool b) { return new HTuple(b); }
        public static implicit operator HTuple(IntPtr p) { return new HTuple(p); }
        public static implicit operator HTuple(int[] a) { return new HTuple(a); }
        public static implicit operator HTuple(long[] a) { return new HTuple(a); }
        public static implicit operator HTuple(double[] a) { return new HTuple(a); }
        public static implicit operator HTuple(float[] a) { return new HTuple(a); }
        public static implicit operator HTuple(string[] a) { return new HTuple(a); }
        public static explicit operator HTuple(object[] a) { return new HTuple(a.Select(Norm).ToList()); }
        public static implicit operator HTuple(HTupleElements e) { return e.Values(); }

        public static implicit operator int(HTuple t) { return t.I; }
        public static implicit operator long(HTuple t) { return t.L; }
        public static implicit operator double(HTuple t) { return t.D; }
        public static implicit operator float(HTuple t) { return (float)t.D; }
        public static implicit operator string(HTuple t) { return t.S; }
        public static implicit operator IntPtr(HTuple t) { return t.IP; }
        public static implicit operator bool(HTuple t) { return t.L != 0; }
        public static implicit operator double[](HTuple t) { return t.ToDArr(); }
        public static implicit operator int[](HTuple t) { return t.ToIArr(); }

        // ---- element-wise arithmetic ----
        internal static HTuple Zip(HTuple a, HTuple b, Func<object, object, object> f)
        {
            if (a.Length == 0 || b.Length == 0) return new HTuple();
            if (a.Length != 1 && b.Length != 1 && a.Length != b.Length)
                throw new HOperatorException("Tuples of different length");
            int n = Math.Max(a.Length, b.Length);
            var r = new HTuple();
            for (int i = 0; i < n; i++) r.v.Add(f(a.v[a.Length == 1 ? 0 : i], b.v[b.Length == 1 ? 0 : i]));
            return r;
        }
        internal HTuple Map(Func<object, object> f) { return new HTuple(v.Select(f).ToList()); }

        static object Arith(object x, object y, char op)
        {
            if (op == '+' && (x is string || y is string)) return ToS(x) + ToS(y);
            if (x is long && y is long)
            {
                long a = (long)x, b = (long)y;
                switch (op)
                {
                    case '+': return a + b;
                    case '-': return a - b;
                    case '*': return a * b;
                    case '/': if (b == 0) throw new HOperatorException("Division by zero"); return a / b;
                    default: if (b == 0) throw new HOperatorException("Division by zero"); return a % b;
                }
            }
            double p = ToD(x), q = ToD(y);
            switch (op)
            {
                case '+': return p + q;
                case '-': return p - q;
                case '*': return p * q;
                case '/': if (q == 0) throw new HOperatorException("Division by zero"); return p / q;
                default: throw new HOperatorException("Modulo needs integers");
            }
        }

        public HTuple TupleAdd(HTuple t) { return Zip(this, t, (x, y) => Arith(x, y, '+')); }
        internal HTuple TupleSub(HTuple t) { return Zip(this, t, (x, y) => Arith(x, y, '-')); }
        internal HTuple TupleMult(HTuple t) { return Zip(this, t, (x, y) => Arith(x, y, '*')); }
        internal HTuple TupleDiv(HTuple t) { return Zip(this, t, (x, y) => Arith(x, y, '/')); }
        internal HTuple TupleMod(HTuple t) { return Zip(this, t, (x, y) => Arith(x, y, '%')); }
        internal HTuple TupleNeg() { return Map(o => o is long ? (object)(-(long)o) : -ToD(o)); }

        public static HTuple operator +(HTuple a, HTuple b) { return a.TupleAdd(b); }
        public static HTuple operator +(HTuple a, int b) { return a.TupleAdd(b); }
        public static HTuple operator +(HTuple a, double b) { return a.TupleAdd(b); }
        public static HTuple operator +(HTuple a, string b) { return a.TupleAdd(b); }
        public static HTuple operator +(int a, HTuple b) { return new HTuple(a).TupleAdd(b); }
        public static HTuple operator +(double a, HTuple b) { return new HTuple(a).TupleAdd(b); }
        public static HTuple operator +(string a, HTuple b) { return new HTuple(a).TupleAdd(b); }
        public static HTuple operator -(HTuple a, HTuple b) { return a.TupleSub(b); }
        public static HTuple operator -(HTuple a, int b) { return a.TupleSub(b); }
        public static HTuple operator -(HTuple a, double b) { return a.TupleSub(b); }
        public static HTuple operator -(int a, HTuple b) { return new HTuple(a).TupleSub(b); }
        public static HTuple operator -(double a, HTuple b) { return new HTuple(a).TupleSub(b); }
        public static HTuple operator -(HTuple a) { return a.TupleNeg(); }
        public static HTuple operator *(HTuple a, HTuple b) { return a.TupleMult(b); }
        public static HTuple operator *(HTuple a, int b) { return a.TupleMult(b); }
        public static HTuple operator *(HTuple a, double b) { return a.TupleMult(b); }
        public static HTuple operator *(int a, HTuple b) { return new HTuple(a).TupleMult(b); }
        public static HTuple operator *(double a, HTuple b) { return new HTuple(a).TupleMult(b); }
        public static HTuple operator /(HTuple a, HTuple b) { return a.TupleDiv(b); }
        public static HTuple operator /(HTuple a, int b) { return a.TupleDiv(b); }
        public static HTuple operator /(HTuple a, double b) { return a.TupleDiv(b); }
        public static HTuple operator /(int a, HTuple b) { return new HTuple(a).TupleDiv(b); }
        public static HTuple operator /(double a, HTuple b) { return new HTuple(a).TupleDiv(b); }
        public static HTuple operator %(HTuple a, HTuple b) { return a.TupleMod(b); }
        public static HTuple operator %(HTuple a, int b) { return a.TupleMod(b); }
        /// <summary>Logical and of integer tuples.</summary>
        public static HTuple operator &(HTuple a, HTuple b) { return a.TupleAnd(b); }

        // ---- comparisons (whole tuples, as HALCON's < and > on tuples) ----
        static int Cmp(HTuple a, HTuple b)
        {
            int n = Math.Min(a.Length, b.Length);
            for (int i = 0; i < n; i++)
            {
                int c = CmpEl(a.v[i], b.v[i]);
                if (c != 0) return c;
            }
            return a.Length.CompareTo(b.Length);
        }
        /// <summary>Two numbers or two strings compare; anything else is an error as in HALCON.</summary>
        internal static int CmpEl(object x, object y)
        {
            if (IsNum(x) && IsNum(y)) return ToD(x).CompareTo(ToD(y));
            if (x is string && y is string) return string.CompareOrdinal((string)x, (string)y);
            throw new HOperatorException("Tuple elements " + ToS(x) + " and " + ToS(y) + " cannot be compared");
        }
        public static bool operator <(HTuple a, HTuple b) { return Cmp(a, b) < 0; }
        public static bool operator >(HTuple a, HTuple b) { return Cmp(a, b) > 0; }
        public static bool operator <=(HTuple a, HTuple b) { return Cmp(a, b) <= 0; }
        public static bool operator >=(HTuple a, HTuple b) { return Cmp(a, b) >= 0; }
        public static bool operator <(HTuple a, int b) { return Cmp(a, b) < 0; }
        public static bool operator >(HTuple a, int b) { return Cmp(a, b) > 0; }
        public static bool operator <=(HTuple a, int b) { return Cmp(a, b) <= 0; }
        public static bool operator >=(HTuple a, int b) { return Cmp(a, b) >= 0; }
        public static bool operator <(HTuple a, double b) { return Cmp(a, b) < 0; }
        public static bool operator >(HTuple a, double b) { return Cmp(a, b) > 0; }
        public static bool operator <=(HTuple a, double b) { return Cmp(a, b) <= 0; }
        public static bool operator >=(HTuple a, double b) { return Cmp(a, b) >= 0; }

        // ---- Tuple* methods ----
        public HTuple TupleConcat(HTuple t) { return new HTuple(this, t); }
        public HTuple TupleLength() { return new HTuple(v.Count); }
        public HTuple TupleSelect(HTuple index) { return new HTuple(index.Ints().Select(Get).ToList()); }
        public HTuple TupleSelectRange(HTuple left, HTuple right)
        {
            int l = (int)ToL(left.Single()), r = (int)ToL(right.Single());
            if (r < l - 1 || l < 0 || r >= v.Count) throw new HTupleAccessException("Index out of range");
            return new HTuple(v.Skip(l).Take(r - l + 1).ToList());
        }
        /// <summary>Duplicates and indices out of range are ignored, as HALCON documents.</summary>
        public HTuple TupleRemove(HTuple index)
        {
            var del = new HashSet<int>(index.Ints());
            return new HTuple(v.Where((o, i) => !del.Contains(i)).ToList());
        }
        public HTuple TupleAbs() { return Map(o => o is long ? (object)Math.Abs((long)o) : Math.Abs(ToD(o))); }
        public HTuple TupleInt() { return Map(o => (object)(long)ToD(o)); }
        public HTuple TupleRad() { return Map(o => (object)(ToD(o) * Math.PI / 180.0)); }
        public HTuple TupleDeg() { return Map(o => (object)(ToD(o) * 180.0 / Math.PI)); }
        public HTuple TupleSin() { return Map(o => (object)Math.Sin(ToD(o))); }
        public HTuple TupleCos() { return Map(o => (object)Math.Cos(ToD(o))); }
        public HTuple TupleAtan2(HTuple x) { return Zip(this, x, (a, b) => (object)Math.Atan2(ToD(a), ToD(b))); }
        public HTuple TupleInverse() { return new HTuple(Enumerable.Reverse(v).ToList()); }
        public HTuple TupleMax()
        {
            if (v.Count == 0) throw new HOperatorException("Empty tuple");
            return new HTuple(new[] { v.Aggregate((a, b) => CmpEl(a, b) >= 0 ? a : b) });
        }
        public HTuple TupleMin()
        {
            if (v.Count == 0) throw new HOperatorException("Empty tuple");
            return new HTuple(new[] { v.Aggregate((a, b) => CmpEl(a, b) <= 0 ? a : b) });
        }
        public HTuple TupleMean()
        {
            if (v.Count == 0) throw new HOperatorException("Empty tuple");
            return new HTuple(v.Select(ToD).Average());
        }
        public HTuple TupleSortIndex()
        {
            return new HTuple(Enumerable.Range(0, v.Count).OrderBy(i => v[i], Comparer<object>.Create(CmpEl)).ToArray());
        }
        /// <summary>Strings that read as numbers become numbers; other values stay.</summary>
        public HTuple TupleNumber()
        {
            return Map(o =>
            {
                string s = o as string;
                if (s == null) return o;
                long l; double d;
                if (long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                return o;
            });
        }
        public HTuple TupleEqual(HTuple t)
        {
            if (Length != t.Length) return new HTuple(0);
            for (int i = 0; i < Length; i++)
            {
                object x = v[i], y = t.v[i];
                bool same = IsNum(x) && IsNum(y) ? ToD(x) == ToD(y) : x is string && y is string ? (string)x == (string)y : Equals(x, y);
                if (!same) return new HTuple(0);
            }
            return new HTuple(1);
        }
        public HTuple TupleGreater(HTuple t) { return new HTuple(Cmp(this, t) > 0); }
        public HTuple TupleLess(HTuple t) { return new HTuple(Cmp(this, t) < 0); }
        public HTuple TupleAnd(HTuple t) { return Zip(this, t, (x, y) => (object)(ToL(x) != 0 && ToL(y) != 0 ? 1L : 0L)); }
        public HTuple TupleOr(HTuple t) { return Zip(this, t, (x, y) => (object)(ToL(x) != 0 || ToL(y) != 0 ? 1L : 0L)); }

        /// <summary>Start, start+step, ... up to and including end.</summary>
        public static HTuple TupleGenSequence(HTuple start, HTuple end, HTuple step)
        {
            var r = new HTuple();
            bool ints = start.O is long && end.O is long && step.O is long;
            double s = start.D, e = end.D, d = step.D;
            if (d == 0) throw new HOperatorException("Step 0");
            for (long k = 0; ; k++)
            {
                double x = s + k * d;
                if (d > 0 ? x > e + 1e-12 : x < e - 1e-12) break;
                r.v.Add(ints ? (object)(long)Math.Round(x) : x);
            }
            return r;
        }
    }

    /// <summary>Elements of a tuple selected by index, readable and assignable.</summary>
    public class HTupleElements
    {
        readonly HTuple parent;
        readonly int[] idx;
        readonly HTuple own;

        internal HTupleElements(HTuple parent, int[] idx) { this.parent = parent; this.idx = idx; }
        HTupleElements(HTuple own) { this.own = own; }

        internal HTuple Values()
        {
            if (own != null) return own;
            return new HTuple(idx.Select(parent.Get).ToList());
        }

        public double D { get { return Values().D; } set { parent.SetAt(idx, value); } }
        public int I { get { return Values().I; } set { parent.SetAt(idx, value); } }
        internal long L { get { return Values().L; } set { parent.SetAt(idx, value); } }
        public string S { get { return Values().S; } set { parent.SetAt(idx, value); } }
        internal object O { get { return Values().O; } }
        public int Length { get { return idx != null ? idx.Length : own.Length; } }
        public override string ToString() { return Values().ToString(); }

        public static implicit operator HTupleElements(int i) { return new HTupleElements(new HTuple(i)); }
        public static implicit operator HTupleElements(long l) { return new HTupleElements(new HTuple(l)); }
        public static implicit operator HTupleElements(double d) { return new HTupleElements(new HTuple(d)); }
        public static implicit operator HTupleElements(string s) { return new HTupleElements(new HTuple(s)); }
        public static implicit operator HTupleElements(HTuple t) { return new HTupleElements(new HTuple(t)); }
        public static implicit operator int(HTupleElements e) { return e.I; }
        public static implicit operator long(HTupleElements e) { return e.L; }
        public static implicit operator double(HTupleElements e) { return e.D; }
        public static implicit operator string(HTupleElements e) { return e.S; }

        public static HTuple operator +(HTupleElements a, HTupleElements b) { return a.Values().TupleAdd(b.Values()); }
        public static HTuple operator -(HTupleElements a, HTupleElements b) { return a.Values().TupleSub(b.Values()); }
        public static HTuple operator *(HTupleElements a, HTupleElements b) { return a.Values().TupleMult(b.Values()); }
        public static HTuple operator /(HTupleElements a, HTupleElements b) { return a.Values().TupleDiv(b.Values()); }
    }
}
