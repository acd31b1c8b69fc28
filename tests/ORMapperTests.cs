using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;
using Wilson.ORMapper;
using Xunit;

namespace MediaLibrarian.Tests
{
	/// <summary>
	/// The data layer's rules that the managers rest on, through the Wilson.ORMapper stand-in over
	/// a temporary SQLite database of its own per test.
	/// </summary>
	public class ORMapperTests : IDisposable
	{
		#region test types

		public enum Kind { None, Photo = 5, Video = 9 }

		public class Item
		{
			public Guid ItemID { get; set; }
			public string Name { get; set; }
			public bool Flag { get; set; }
			public byte Small { get; set; }
			public short Medium { get; set; }
			public int Number { get; set; }
			public long Big { get; set; }
			public float Single { get; set; }
			public double Double { get; set; }
			public decimal Money { get; set; }
			public DateTime Created { get; set; }
			public TimeSpan Duration { get; set; }
			public Kind Kind { get; set; }
			public byte[] Data { get; set; }
			public int? Count { get; set; }
			public DateTime? Due { get; set; }
			public Guid? Other { get; set; }
			public List<string> Tags { get; set; }
		}

		public class Post
		{
			public int ID { get; set; }
			public string SiteName { get; set; }
			public string Title { get; set; }
			public bool Approved { get; set; }
			public DateTime Created { get; set; }
		}

		#endregion

		private readonly string _file = Path.Combine(Path.GetTempPath(), "orm-" + Guid.NewGuid().ToString("N") + ".sqlite");
		private readonly ObjectSpace _space;

		public ORMapperTests()
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + _file))
			{
				connection.Open();
				SqliteCommand command = connection.CreateCommand();
				// declared types as a SQL Server schema would name them: values must round-trip past them
				command.CommandText = "CREATE TABLE [Item] ([ItemID] UNIQUEIDENTIFIER PRIMARY KEY, [Name] NVARCHAR(50), [Flag] BIT, [Small] TINYINT, [Medium] SMALLINT, "
					+ "[Number] INT, [Big] BIGINT, [Single] FLOAT, [Double] REAL, [Money] TEXT, [Created] DATETIME, [Duration] BIGINT, [Kind] INT, [Data] BLOB, "
					+ "[Count] INT, [Due] DATETIME, [Other] UNIQUEIDENTIFIER);"
					+ "CREATE TABLE [Post] ([ID] INTEGER PRIMARY KEY, [SiteName] TEXT, [Title] TEXT, [Approved] BIT, [Created] DATETIME);";
				command.ExecuteNonQuery();
			}
			_space = new ObjectSpace("Data Source=" + _file);
		}

		public void Dispose()
		{
			File.Delete(_file);
		}

		private void AddPosts()
		{
			for (int i = 1; i <= 9; i++)
			{
				Post post = new Post { ID = i, SiteName = i == 9 ? "other" : "main", Title = "Post " + i, Approved = i != 8, Created = new DateTime(2024, 1, i, 10, 0, 0) };
				_space.StartTracking(post, InitialState.Inserted);
				_space.PersistChanges(post);
			}
		}

		[Fact]
		public void EveryColumnTypeRoundTripsWithAGuidKey()
		{
			Item item = _space.GetObject<Item>();
			Assert.NotEqual(Guid.Empty, item.ItemID);
			Assert.Equal(ObjectState.Inserted, _space.GetObjectState(item));
			item.Name = "Zoë's \"name\"";
			item.Flag = true;
			item.Small = 255;
			item.Medium = -32768;
			item.Number = int.MinValue;
			item.Big = 3000000000L * 1000;
			item.Single = 0.1f;
			item.Double = 0.1;
			item.Money = 12345678901234567.8901m;
			item.Created = new DateTime(2024, 2, 29, 23, 59, 58, 123).AddTicks(4567);
			item.Duration = TimeSpan.FromMilliseconds(90061001);
			item.Kind = Kind.Video;
			item.Data = new byte[] { 0, 1, 255 };
			item.Count = 7;
			item.Due = new DateTime(2025, 1, 1);
			item.Other = Guid.NewGuid();
			_space.PersistChanges(item);
			Item empty = _space.GetObject<Item>();
			_space.PersistChanges(empty);

			Item read = _space.GetObject<Item>(item.ItemID.ToString());
			Assert.NotSame(item, read);
			Assert.Equal(ObjectState.Unchanged, _space.GetObjectState(read));
			foreach (var property in typeof(Item).GetProperties().Where(p => p.Name != "Tags"))
			{
				Assert.Equal(property.GetValue(item, null), property.GetValue(read, null));
			}
			Item readEmpty = _space.GetObject<Item>(empty.ItemID);
			Assert.Null(readEmpty.Name);
			Assert.Null(readEmpty.Data);
			Assert.Null(readEmpty.Count);
			Assert.Null(readEmpty.Due);
			Assert.Null(readEmpty.Other);
			Assert.Equal(Kind.None, readEmpty.Kind);
			Assert.Null(_space.GetObject<Item>(Guid.NewGuid()));
		}

		[Fact]
		public void WhereSortAndPagingSelectTheRightPage()
		{
			AddPosts();
			// 7 approved posts of "main", newest first: 7 6 5 | 4 3 2 | 1
			var page2 = _space.GetCollection<Post>("SiteName = 'main' AND Approved = 1", "Created DESC, Title", 3, 1);
			Assert.Equal(new[] { 4, 3, 2 }, page2.Select(p => p.ID));
			var page3 = _space.GetCollection<Post>("SiteName = 'main' AND Approved = 1", "Created DESC, Title", 3, 2);
			Assert.Equal(new[] { 1 }, page3.Select(p => p.ID));
			var since = _space.GetCollection<Post>("SiteName = @p0 AND Created > @p1", "ID", 0, 0, "main", new DateTime(2024, 1, 6));
			Assert.Equal(new[] { 6, 7, 8 }, since.Select(p => p.ID));
			Assert.Equal(9, _space.GetCollection<Post>(null, "ID").Count);
			Assert.Equal(9L, _space.GetScalar<Post>("MAX(ID)", ""));
		}

		[Fact]
		public void CountCountsTheMatchingRows()
		{
			AddPosts();
			Assert.Equal(7, _space.GetObjectCount<Post>("SiteName = 'main' AND Approved = 1"));
			Assert.Equal(9, _space.GetObjectCount<Post>(null));
			Assert.Equal(7, _space.GetDataSet("SELECT [Title] FROM [Post] WHERE SiteName = 'main' AND Approved = 1").Tables["Table"].Rows.Count);
		}

		[Fact]
		public void NoMatchGivesAnEmptyCollection()
		{
			AddPosts();
			var posts = _space.GetCollection<Post>("SiteName = 'nowhere'", null);
			Assert.NotNull(posts);
			Assert.Empty(posts);
		}

		[Fact]
		public void ABadWhereStringThrowsORMapperException()
		{
			Assert.Throws<ORMapperException>(() => _space.GetCollection<Post>("NoSuchColumn = 1", null));
			Assert.Throws<ORMapperException>(() => _space.GetCollection<Post>("SiteName = = 'x'", null));
			Assert.Throws<ORMapperException>(() => new OPathQuery<Post>("NoSuchColumn = 1").Compile(_space));
			Assert.Throws<ORMapperException>(() => new OPathQuery<Post>("Approved = 1", "NoSuchColumn").Compile(_space));
			Assert.Equal("Approved = 1", new OPathQuery<Post>("Approved = 1", "Created DESC").Compile(_space).WhereClause);
		}

		[Fact]
		public void AnUpdateIsReadBackByResync()
		{
			AddPosts();
			Post post = _space.GetObject<Post>(3);
			post.Title = "Changed";
			Assert.Equal(ObjectState.Updated, _space.GetObjectState(post));
			_space.PersistChanges(post);
			Assert.Equal(ObjectState.Unchanged, _space.GetObjectState(post));

			post.Title = "Not saved";
			Assert.Same(post, _space.Resync(post));
			Assert.Equal("Changed", post.Title);
			Assert.Equal("Changed", new ObjectSpace("Data Source=" + _file).GetObject<Post>(3).Title);
		}

		[Fact]
		public void ADeletedObjectIsGoneAndUntracked()
		{
			AddPosts();
			Post post = _space.GetObject<Post>(4);
			_space.MarkForDeletion(post);
			Assert.Equal(ObjectState.Deleted, _space.GetObjectState(post));
			_space.PersistChanges(post);
			Assert.Null(_space.GetObject<Post>(4));
			Assert.Equal(ObjectState.Unknown, _space.GetObjectState(post));
			Assert.Null(_space.Resync(post));
			Assert.Throws<ORMapperException>(() => _space.PersistChanges(post));
			Assert.Equal(8, _space.GetObjectCount<Post>(null));
		}

		[Fact]
		public void StartTrackingAsInsertedThenPersistInserts()
		{
			Post post = new Post { ID = 42, SiteName = "main", Title = "New", Created = DateTime.Today };
			Assert.Equal(ObjectState.Unknown, _space.GetObjectState(post));
			_space.StartTracking(post, InitialState.Inserted);
			Assert.Equal(ObjectState.Inserted, _space.GetObjectState(post));
			_space.PersistChanges(post);
			Assert.Equal(ObjectState.Unchanged, _space.GetObjectState(post));
			Assert.Equal("New", _space.GetObject<Post>(42).Title);
			Assert.Equal(1, _space.ExecuteDelete<Post>("Title = 'New'"));
		}
	}
}
