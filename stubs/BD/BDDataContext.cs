// Stand-in for the product's data layer (BD): a small LINQ-to-SQL-like context over one SQLite file
// (Mono.Data.Sqlite). The file is named by the environment variable RONDAS_BD; when it does not exist
// it is made from the schema files Producto.sql and ControlRondas.sql found beside this assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace BD
{
    /// <summary>Base of every row: its ID, the context that tracks it and the values it was read with.</summary>
    public abstract class EntidadBD
    {
        public int ID { get; set; }
        internal BDDataContext Contexto;
        internal object[] Leidos;

        protected P Padre<P>(ref P cache, int? id) where P : EntidadBD, new()
        {
            if (cache == null && id != null && Contexto != null)
                cache = Contexto.Buscar<P>(id.Value);
            return cache;
        }

        protected EntitySet<H> Hijos<H>(ref EntitySet<H> hijos, Action<H> alAñadir, Action<H> alQuitar, Func<H, bool> esHijo) where H : EntidadBD, new()
        {
            if (hijos == null)
            {
                hijos = new EntitySet<H>(alAñadir, h => { alQuitar(h); if (Contexto != null) Contexto.QuitadoDeSuPadre(h); });
                if (Contexto != null && ID != 0)
                    hijos.SetSource(Contexto.Tabla<H>().Where(esHijo));
            }
            return hijos;
        }
    }

    /// <summary>Names the foreign-key column that a parent reference sets.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClaveAjenaAttribute : Attribute
    {
        public ClaveAjenaAttribute(string columna) { Columna = columna; }
        public string Columna { get; private set; }
    }

    public class CambiosBD
    {
        public List<EntidadBD> Inserts { get; } = new List<EntidadBD>();
        public List<EntidadBD> Updates { get; } = new List<EntidadBD>();
        public List<EntidadBD> Deletes { get; } = new List<EntidadBD>();
    }

    public class TablaBD<T> : IEnumerable<T> where T : EntidadBD, new()
    {
        private readonly BDDataContext _Contexto;
        internal TablaBD(BDDataContext contexto) { _Contexto = contexto; }

        public IEnumerator<T> GetEnumerator() { return _Contexto.Leer<T>("", null).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// As in SQL, a condition that reaches through a missing parent row is not true: the row is
        /// left out instead of throwing.
        /// </summary>
        public IEnumerable<T> Where(Func<T, bool> condicion)
        {
            foreach (T fila in this)
            {
                bool cumple;
                try { cumple = condicion(fila); }
                catch (NullReferenceException) { cumple = false; }
                if (cumple)
                    yield return fila;
            }
        }

        public void InsertOnSubmit(T entidad) { _Contexto.Insertar(entidad); }
        /// <summary>
        /// Attach replaces whatever object this context already maps to the same ID. LINQ to SQL's
        /// Table.Attach throws DuplicateKeyException when an object with that key is already
        /// tracked.
        /// </summary>
        public void Attach(T entidad) { _Contexto.Adjuntar(entidad); }
        /// <summary>
        /// DeleteOnSubmit queues any object, tracked or not, and SubmitChanges then deletes by its
        /// ID. LINQ to SQL throws InvalidOperationException for an entity that has not been
        /// attached.
        /// </summary>
        public void DeleteOnSubmit(T entidad) { _Contexto.Eliminar(entidad); }
        public void DeleteAllOnSubmit(IEnumerable<T> entidades)
        {
            foreach (T e in entidades.ToList())
                _Contexto.Eliminar(e);
        }
    }

    public class BDDataContext : IDisposable
    {
        /// <summary>Parents before children: the order of inserts, and the reverse of deletes.</summary>
        private static readonly Type[] OrdenTablas = {
            typeof(PAC_Imagen), typeof(PAC_Persona), typeof(REC_TipoRecurso), typeof(PLA_TipoPlaza), typeof(PLA_TipoZona),
            typeof(PLA_Plaza), typeof(PLA_Zona), typeof(REC_Recurso), typeof(RON_Incidencia), typeof(RON_Plantilla),
            typeof(RON_MarcaPlantilla), typeof(RON_Descarga), typeof(RON_Paso), typeof(RON_Ronda), typeof(RON_DescargaNFC) };
        private static readonly Dictionary<Type, PropertyInfo[]> _Columnas = new Dictionary<Type, PropertyInfo[]>();

        private SqliteConnection _Conexion;
        private readonly Dictionary<Type, Dictionary<int, EntidadBD>> _Mapa = new Dictionary<Type, Dictionary<int, EntidadBD>>();
        private readonly List<EntidadBD> _Insertar = new List<EntidadBD>();
        private readonly List<EntidadBD> _Eliminar = new List<EntidadBD>();

        static BDDataContext()
        {
            SqliteFunction.RegisterFunction(typeof(FuncionDateDiff));
        }

        public static string RutaFichero
        {
            get { return Environment.GetEnvironmentVariable("RONDAS_BD") ?? "ControlRondas.db"; }
        }

        public TablaBD<RON_Descarga> RON_Descargas { get { return Tabla<RON_Descarga>(); } }
        public TablaBD<RON_DescargaNFC> RON_DescargaNFCs { get { return Tabla<RON_DescargaNFC>(); } }
        public TablaBD<RON_Incidencia> RON_Incidencias { get { return Tabla<RON_Incidencia>(); } }
        public TablaBD<RON_Plantilla> RON_Plantillas { get { return Tabla<RON_Plantilla>(); } }
        public TablaBD<RON_MarcaPlantilla> RON_MarcaPlantillas { get { return Tabla<RON_MarcaPlantilla>(); } }
        public TablaBD<RON_Paso> RON_Pasos { get { return Tabla<RON_Paso>(); } }
        public TablaBD<RON_Ronda> RON_Rondas { get { return Tabla<RON_Ronda>(); } }
        public TablaBD<REC_Recurso> REC_Recursos { get { return Tabla<REC_Recurso>(); } }
        public TablaBD<REC_TipoRecurso> REC_TipoRecursos { get { return Tabla<REC_TipoRecurso>(); } }
        public TablaBD<PAC_Persona> PAC_Personas { get { return Tabla<PAC_Persona>(); } }
        public TablaBD<PAC_Imagen> PAC_Imagens { get { return Tabla<PAC_Imagen>(); } }
        public TablaBD<PLA_Zona> PLA_Zonas { get { return Tabla<PLA_Zona>(); } }
        public TablaBD<PLA_TipoZona> PLA_TipoZonas { get { return Tabla<PLA_TipoZona>(); } }

        internal TablaBD<T> Tabla<T>() where T : EntidadBD, new() { return new TablaBD<T>(this); }

        private SqliteConnection Conexion
        {
            get
            {
                if (_Conexion == null || _Conexion.State != ConnectionState.Open)
                {
                    bool nueva = !File.Exists(RutaFichero);
                    _Conexion = new SqliteConnection("Data Source=" + RutaFichero);
                    _Conexion.Open();
                    if (nueva)
                    {
                        string carpeta = Path.GetDirectoryName(new Uri(typeof(BDDataContext).Assembly.CodeBase).LocalPath);
                        foreach (string esquema in new[] { "Producto.sql", "ControlRondas.sql" })
                            Ejecutar(File.ReadAllText(Path.Combine(carpeta, esquema)), null);
                    }
                }
                return _Conexion;
            }
        }

        #region Consultas
        private SqliteCommand Comando(string sql, IDictionary<string, object> parametros)
        {
            var cmd = Conexion.CreateCommand();
            // T-SQL's DATEDIFF takes its datepart as a bare word: it is handed to the SQLite function as text.
            cmd.CommandText = Regex.Replace(sql, @"DATEDIFF\s*\(\s*(\w+)\s*,", "DATEDIFF('$1',", RegexOptions.IgnoreCase);
            if (parametros != null)
                foreach (var p in parametros)
                    cmd.Parameters.AddWithValue(p.Key, ValorSQL(p.Value));
            return cmd;
        }

        private static object ValorSQL(object valor)
        {
            if (valor == null) return DBNull.Value;
            if (valor is DateTime) return ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            if (valor is bool) return (bool)valor ? 1 : 0;
            if (valor is decimal) return (double)(decimal)valor;
            return valor;
        }

        public int Ejecutar(string sql, IDictionary<string, object> parametros)
        {
            using (var cmd = Comando(sql, parametros))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>Runs a query as SQL Server would hand it back: 64-bit integers come as int where they fit.</summary>
        public DataTable Consultar(string sql, IDictionary<string, object> parametros)
        {
            var tabla = new DataTable();
            using (var cmd = Comando(sql, parametros))
            using (var lector = cmd.ExecuteReader())
            {
                for (int i = 0; i < lector.FieldCount; i++)
                    tabla.Columns.Add(lector.GetName(i), typeof(object));
                while (lector.Read())
                {
                    var valores = new object[lector.FieldCount];
                    for (int i = 0; i < valores.Length; i++)
                    {
                        object v = lector.GetValue(i);
                        valores[i] = v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue ? (object)(int)(long)v : v;
                    }
                    tabla.Rows.Add(valores);
                }
            }
            return tabla;
        }

        internal List<T> Leer<T>(string condicion, IDictionary<string, object> parametros) where T : EntidadBD, new()
        {
            var filas = Consultar("SELECT * FROM " + typeof(T).Name + " " + condicion, parametros);
            var mapa = Mapa(typeof(T));
            var lista = new List<T>();
            foreach (DataRow fila in filas.Rows)
            {
                int id = Convert.ToInt32(fila["ID"]);
                EntidadBD entidad;
                if (!mapa.TryGetValue(id, out entidad))
                {
                    entidad = new T();
                    foreach (var columna in Columnas(typeof(T)))
                        if (filas.Columns.Contains(columna.Name))
                            columna.SetValue(entidad, Convertir(fila[columna.Name], columna.PropertyType));
                    entidad.Contexto = this;
                    entidad.Leidos = Valores(entidad);
                    mapa[id] = entidad;
                }
                lista.Add((T)entidad);
            }
            return lista;
        }

        internal T Buscar<T>(int id) where T : EntidadBD, new()
        {
            EntidadBD entidad;
            if (Mapa(typeof(T)).TryGetValue(id, out entidad))
                return (T)entidad;
            return Leer<T>("WHERE ID = @id", new Dictionary<string, object> { { "@id", id } }).FirstOrDefault();
        }

        private Dictionary<int, EntidadBD> Mapa(Type tipo)
        {
            Dictionary<int, EntidadBD> mapa;
            if (!_Mapa.TryGetValue(tipo, out mapa))
                _Mapa[tipo] = mapa = new Dictionary<int, EntidadBD>();
            return mapa;
        }

        private static PropertyInfo[] Columnas(Type tipo)
        {
            PropertyInfo[] columnas;
            lock (_Columnas)
                if (!_Columnas.TryGetValue(tipo, out columnas))
                    _Columnas[tipo] = columnas = tipo.GetProperties().Where(p => p.CanWrite && EsSimple(p.PropertyType)).ToArray();
            return columnas;
        }

        public static bool EsSimple(Type tipo)
        {
            Type t = Nullable.GetUnderlyingType(tipo) ?? tipo;
            return t.IsPrimitive || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal) || t == typeof(byte[]);
        }

        public static object Convertir(object valor, Type tipo)
        {
            Type t = Nullable.GetUnderlyingType(tipo) ?? tipo;
            if (valor == null || valor is DBNull)
                return tipo.IsValueType && Nullable.GetUnderlyingType(tipo) == null ? Activator.CreateInstance(tipo) : null;
            if (t.IsInstanceOfType(valor)) return valor;
            if (t == typeof(DateTime)) return DateTime.Parse(valor.ToString(), CultureInfo.InvariantCulture);
            return Convert.ChangeType(valor, t, CultureInfo.InvariantCulture);
        }

        private static object[] Valores(EntidadBD entidad)
        {
            return Columnas(entidad.GetType()).Select(c => c.GetValue(entidad)).ToArray();
        }
        #endregion

        #region Cambios
        internal void Insertar(EntidadBD entidad)
        {
            if (entidad.Contexto == this && (_Insertar.Contains(entidad) || Mapa(entidad.GetType()).ContainsValue(entidad)))
                return;
            entidad.Contexto = this;
            _Insertar.Add(entidad);
        }

        /// <summary>A stored row from another context is tracked here as if read now.</summary>
        internal void Adjuntar(EntidadBD entidad)
        {
            entidad.Contexto = this;
            entidad.Leidos = Valores(entidad);
            Mapa(entidad.GetType())[entidad.ID] = entidad;
        }

        internal void Eliminar(EntidadBD entidad)
        {
            if (_Insertar.Remove(entidad) && entidad.ID == 0)
                return;
            if (!_Eliminar.Contains(entidad))
                _Eliminar.Add(entidad);
        }

        /// <summary>A stored child taken out of its parent's collection is deleted.</summary>
        internal void QuitadoDeSuPadre(EntidadBD hijo)
        {
            if (hijo.Contexto == this && Mapa(hijo.GetType()).ContainsValue(hijo))
                Eliminar(hijo);
        }

        public bool IsAttached(EntidadBD entidad)
        {
            return entidad.Contexto == this;
        }

        private IEnumerable<EntidadBD> Seguidas()
        {
            return _Mapa.Values.SelectMany(m => m.Values).ToList();
        }

        /// <summary>Child collections already loaded or filled, read from their fields so that none is loaded here.</summary>
        private static IEnumerable<EntidadBD> HijosCargados(EntidadBD padre)
        {
            foreach (var campo in padre.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (!campo.FieldType.IsGenericType || campo.FieldType.GetGenericTypeDefinition() != typeof(EntitySet<>))
                    continue;
                object hijos = campo.GetValue(padre);
                if (hijos != null && (bool)campo.FieldType.GetProperty("HasLoadedOrAssignedValues").GetValue(hijos))
                    foreach (EntidadBD hijo in (IEnumerable)hijos)
                        yield return hijo;
            }
        }

        /// <summary>
        /// The Inserts, Updates and Deletes lists handed back here can be changed by the caller.
        /// The lists of LINQ to SQL's ChangeSet are read-only.
        /// </summary>
        public CambiosBD GetChangeSet()
        {
            var cambios = new CambiosBD();
            cambios.Deletes.AddRange(_Eliminar);
            cambios.Inserts.AddRange(_Insertar);
            var seguidas = Seguidas();
            var padres = cambios.Inserts.Concat(seguidas).ToList();
            // New rows are found here only in child collections already loaded or filled. LINQ to
            // SQL also inserts a new row that was assigned to a parent reference of a tracked row.
            for (int i = 0; i < padres.Count; i++)
                foreach (var hijo in HijosCargados(padres[i]))
                    if (hijo.ID == 0 && !cambios.Inserts.Contains(hijo) && !_Eliminar.Contains(hijo))
                    {
                        cambios.Inserts.Add(hijo);
                        padres.Add(hijo);
                    }
            foreach (var e in seguidas)
                if (!_Eliminar.Contains(e) && !Valores(e).SequenceEqual(e.Leidos))
                    cambios.Updates.Add(e);
            return cambios;
        }

        /// <summary>Sets each foreign key from the parent object it refers to.</summary>
        private static void FijarClaves(EntidadBD entidad)
        {
            foreach (var p in entidad.GetType().GetProperties())
            {
                var clave = (ClaveAjenaAttribute)Attribute.GetCustomAttribute(p, typeof(ClaveAjenaAttribute));
                var padre = clave == null ? null : p.GetValue(entidad) as EntidadBD;
                if (padre != null)
                    entidad.GetType().GetProperty(clave.Columna).SetValue(entidad, padre.ID);
            }
        }

        public void SubmitChanges()
        {
            var cambios = GetChangeSet();
            var insertadas = cambios.Inserts.OrderBy(e => Array.IndexOf(OrdenTablas, e.GetType())).ToList();
            using (var transaccion = Conexion.BeginTransaction())
            {
                // Deletes and updates match on ID alone and ignore how many rows they touch. For
                // columns left at the default UpdateCheck.Always, LINQ to SQL also compares the
                // values that were read and throws ChangeConflictException when no row matches.
                foreach (var e in cambios.Deletes.OrderByDescending(e => Array.IndexOf(OrdenTablas, e.GetType())))
                    Ejecutar("DELETE FROM " + e.GetType().Name + " WHERE ID = @id", new Dictionary<string, object> { { "@id", e.ID } });
                foreach (var e in insertadas)
                {
                    FijarClaves(e);
                    var columnas = Columnas(e.GetType()).Where(c => c.Name != "ID").ToList();
                    Ejecutar("INSERT INTO " + e.GetType().Name + " (" + string.Join(", ", columnas.Select(c => c.Name)) + ") VALUES (" +
                        string.Join(", ", columnas.Select(c => "@" + c.Name)) + ")", columnas.ToDictionary(c => "@" + c.Name, c => c.GetValue(e)));
                    using (var cmd = Comando("SELECT last_insert_rowid()", null))
                        e.ID = Convert.ToInt32(cmd.ExecuteScalar());
                }
                foreach (var e in Seguidas().Where(s => !cambios.Deletes.Contains(s)))
                {
                    FijarClaves(e);
                    if (Valores(e).SequenceEqual(e.Leidos))
                        continue;
                    var columnas = Columnas(e.GetType());
                    Ejecutar("UPDATE " + e.GetType().Name + " SET " + string.Join(", ", columnas.Where(c => c.Name != "ID").Select(c => c.Name + " = @" + c.Name)) +
                        " WHERE ID = @ID", columnas.ToDictionary(c => "@" + c.Name, c => c.GetValue(e)));
                }
                transaccion.Commit();
            }
            foreach (var e in cambios.Deletes)
                Mapa(e.GetType()).Remove(e.ID);
            foreach (var e in insertadas)
            {
                e.Contexto = this;
                Mapa(e.GetType())[e.ID] = e;
            }
            foreach (var e in Seguidas())
                e.Leidos = Valores(e);
            _Insertar.Clear();
            _Eliminar.Clear();
        }
        #endregion

        public void Dispose()
        {
            if (_Conexion != null)
                _Conexion.Dispose();
            _Conexion = null;
        }
    }

    /// <summary>T-SQL's DATEDIFF(minute, a, b): the number of minute boundaries crossed from a to b.</summary>
    [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
    public class FuncionDateDiff : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            // Only the minute datepart is handled here, and any other throws. SQL Server's
            // DATEDIFF also takes others such as second, hour and day.
            if (!"minute".Equals(args[0] as string, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("DATEDIFF " + args[0]);
            if (args[1] == null || args[1] is DBNull || args[2] == null || args[2] is DBNull)
                return null;
            DateTime a = (DateTime)BDDataContext.Convertir(args[1], typeof(DateTime));
            DateTime b = (DateTime)BDDataContext.Convertir(args[2], typeof(DateTime));
            return (long)Math.Round((b.Date.AddHours(b.Hour).AddMinutes(b.Minute) - a.Date.AddHours(a.Hour).AddMinutes(a.Minute)).TotalMinutes);
        }
    }
}
