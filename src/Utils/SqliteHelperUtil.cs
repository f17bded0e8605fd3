/*
 * Stores saved works in a SQLite table in the user folder through one shared instance. Each method
 * opens its own connection, runs one parameterized command and closes it. initDb creates the
 * table, and the other methods need it to have run. Inserts and the duplicate check share
 * AddFields, so both treat nulls as empty strings. Reads return rows newest first with their ids,
 * which deleteModel then matches on.
 */
using zenmevik.Models;
using Microsoft.Data.Sqlite;
using System.Collections.Generic;
using System.IO;

namespace zenmevik.Utils
{
    /// <summary>
    /// The saved works (WritingModel) in works.db in UserInfo.Folder. Text columns are never NULL.
    /// </summary>
    public class SqliteHelperUtil
    {
        public static SqliteHelperUtil Instance { get; } = new SqliteHelperUtil();

        private SqliteHelperUtil()
        {
        }

        /// <summary>
        /// Opens a new connection on each call. The caller disposes it, so no connection stays open
        /// between calls.
        /// </summary>
        private SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + Path.Combine(UserInfo.Folder, "works.db"));
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Nulls become "" because the columns are NOT NULL, and so that a field stored as "" from
        /// a null still matches in isSaveModel.
        /// </summary>
        private static void AddFields(SqliteCommand command, WritingModel model)
        {
            command.Parameters.AddWithValue("$text", model.text ?? "");
            command.Parameters.AddWithValue("$conditions", model.conditions ?? "");
            command.Parameters.AddWithValue("$question", model.question ?? "");
            command.Parameters.AddWithValue("$type", model.type);
            command.Parameters.AddWithValue("$createTime", model.createTime ?? "");
            command.Parameters.AddWithValue("$promptId", model.promptId ?? "");
        }

        /// <summary>
        /// Must have run once before the other methods, which expect the table. IF NOT EXISTS makes
        /// later calls keep the existing rows.
        /// </summary>
        public void initDb()
        {
            using (var connection = Open())
            {
                var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE IF NOT EXISTS works (id INTEGER PRIMARY KEY AUTOINCREMENT, text TEXT NOT NULL, conditions TEXT NOT NULL, question TEXT NOT NULL, type INTEGER NOT NULL, createTime TEXT NOT NULL, promptId TEXT NOT NULL)";
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Every saved work, newest first, each with its row id filled in.</summary>
        public List<WritingModel> queryAllWritingModels()
        {
            var list = new List<WritingModel>();
            using (var connection = Open())
            {
                var command = connection.CreateCommand();
                // AUTOINCREMENT ids only grow, so id DESC puts the latest inserts first.
                command.CommandText = "SELECT id, text, conditions, question, type, createTime, promptId FROM works ORDER BY id DESC";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // GetString needs no null checks here because the table forbids NULL in
                        // every text column.
                        list.Add(new WritingModel
                        {
                            id = reader.GetInt64(0),
                            text = reader.GetString(1),
                            conditions = reader.GetString(2),
                            question = reader.GetString(3),
                            type = reader.GetInt32(4),
                            createTime = reader.GetString(5),
                            promptId = reader.GetString(6)
                        });
                    }
                }
            }
            return list;
        }

        public void insertModel(WritingModel model)
        {
            using (var connection = Open())
            {
                var command = connection.CreateCommand();
                // id is left out so SQLite assigns it. The model's own id is not updated; read the
                // list again to get it.
                command.CommandText = "INSERT INTO works (text, conditions, question, type, createTime, promptId) VALUES ($text, $conditions, $question, $type, $createTime, $promptId)";
                AddFields(command, model);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>True when a work with the same content is stored, whatever its createTime.</summary>
        public bool isSaveModel(WritingModel model)
        {
            using (var connection = Open())
            {
                var command = connection.CreateCommand();
                // createTime is left out, so the same content saved at another time still counts
                // as stored.
                command.CommandText = "SELECT COUNT(*) FROM works WHERE text = $text AND conditions = $conditions AND question = $question AND type = $type AND promptId = $promptId";
                AddFields(command, model);
                // SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long.
                return (long)command.ExecuteScalar() > 0;
            }
        }

        /// <summary>Deletes the row of a work returned by queryAllWritingModels.</summary>
        public void deleteModel(WritingModel model)
        {
            using (var connection = Open())
            {
                var command = connection.CreateCommand();
                command.CommandText = "DELETE FROM works WHERE id = $id";
                // Matches on id alone; an id with no row deletes nothing and raises no error.
                command.Parameters.AddWithValue("$id", model.id);
                command.ExecuteNonQuery();
            }
        }
    }
}
