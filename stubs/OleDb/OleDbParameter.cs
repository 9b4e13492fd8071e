// Stand-in for OLE DB and the Access (Jet) engine, which Mono does not implement: declares the
// System.Data.OleDb members that Solsabex.DBUtility.OleDbHelper calls and hands the work on to
// SQLite through Mono.Data.Sqlite. Compiled into the DAL assembly when not on Windows.
namespace System.Data.OleDb
{
    /// <summary>
    /// 参数：名称与值交给 SQLite，类型和长度只作记录
    /// </summary>
    public sealed class OleDbParameter
    {
        public OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }
    }

    public enum OleDbType
    {
        Date,
        Integer,
        LongVarWChar,
        SmallInt,
        TinyInt,
        VarChar
    }
}
