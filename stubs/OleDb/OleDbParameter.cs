// Stand-in for System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType. As with Jet,
// parameters are bound by position; their names are not looked at.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        VarChar = 200
    }

    public sealed class OleDbParameter : DbParameter
    {
        private string parameterName = "";
        private string sourceColumn = "";
        private object value;

        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            parameterName = name ?? "";
            this.value = value;
        }

        /// <summary>
        /// The type is ignored here; the .NET class sets OleDbType from it.
        /// </summary>
        public OleDbParameter(string name, OleDbType dataType)
        {
            parameterName = name ?? "";
        }

        public override DbType DbType { get; set; }

        /// <summary>
        /// 0 by default, which is no ParameterDirection member; the .NET class defaults to Input.
        /// </summary>
        public override ParameterDirection Direction { get; set; }

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get { return parameterName; }
            set { parameterName = value ?? ""; }
        }

        public override int Size { get; set; }

        public override string SourceColumn
        {
            get { return sourceColumn; }
            set { sourceColumn = value ?? ""; }
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private readonly List<OleDbParameter> items = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter value)
        {
            // This stub accepts null and a parameter already in another collection; the .NET class
            // throws for both.
            items.Add(value);
            return value;
        }

        public override int Add(object value)
        {
            items.Add((OleDbParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as OleDbParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override int Count { get { return items.Count; } }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            // An unknown name makes IndexOf return -1, so the list throws
            // ArgumentOutOfRangeException, where the .NET class throws IndexOutOfRangeException.
            return items[IndexOf(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as OleDbParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (OleDbParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove(value as OleDbParameter);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (OleDbParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = (OleDbParameter)value;
        }

        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }
    }
}
