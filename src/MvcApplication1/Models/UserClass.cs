/*
 * Implements both the member and admin interfaces over one Entity Framework context, covering
 * users, questions, comments, per-user balances, transactions and friend links. Every write edits
 * or adds tracked entities and then calls SaveChanges on that shared context. Single-row lookups
 * use First, which throws when nothing matches; some methods catch this and return null or false
 * or insert a new row, others let it reach the caller. Author names on questions and comments are
 * copied from the user record at insert time.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Collections.Generic;

namespace MvcApplication1.Models
{
    public class UserClass : IUserInterface, IAdminInterface
    {
        /// <summary>
        /// One context per UserClass instance, shared by every method, so a SaveChanges call also
        /// writes changes left pending by earlier calls on the same instance.
        /// </summary>
        BankWithEFEntities2 bankObj = new BankWithEFEntities2();

        //Get User
        public User getUser(int id)
        {
            try
            {
                // First throws when no Id matches; the catch turns that, or any other failure,
                // into null.
                return (bankObj.Users.First(x => x.Id == id));
            }
            catch
            {
                return null;
            }
            
        }

        public void placePicture(User obj)
        {
            // No try here, so an unknown Id throws out of the method before anything is saved.
            var user = bankObj.Users.First(x => x.Id == obj.Id);
            user.Name = obj.Name;
            user.Password = obj.Password;
            user.Email = obj.Email;
            user.Address = obj.Address;
            // Keeps confirm equal to Password, as the Compare rule on User requires.
            user.confirm = obj.Password;
            user.Picture = obj.Picture;
            bankObj.SaveChanges();
        }

        public List<User> unfriendList(int MyId)
        {
            try
            {
                var list = from x in bankObj.Users
                    select x;

                // Keeps users with no Firend row from MyId to them; the caller's own record stays
                // in unless such a row exists. Example: users 1, 2, 3 and one row (MyId 1,
                // FriendId 2) give users 1 and 3 for MyId 1.
                var obj = list.Where(x => !bankObj.Firends.Any(y => y.MyId == MyId && y.FriendId == x.Id));

                List<User> users = new List<User>();

                // Enumerating runs the query, so database errors surface here and the catch
                // returns null.
                foreach (var j in obj)
                {
                    users.Add(j);
                }

                return users;
            }
            catch
            {
                return null;
            }
            
        }


        public List<User> getUserList()
        {
            return bankObj.Users.ToList();
        }

        //Update Specific User
        public void updateUser(User obj)
        {
            // Only Name, Password and Address change; Email, Picture and confirm keep their stored
            // values.
            var user = bankObj.Users.First(x => x.Id == obj.Id);
            user.Name = obj.Name;
            user.Password = obj.Password;
            user.Address = obj.Address;
            bankObj.SaveChanges();
        }

        public void addQuestion(UserQuestion obj)
        {
            Console.WriteLine(obj.Title);
            Console.WriteLine(obj.UserId);
            // getName throws for an unknown UserId, so no question is added in that case.
            obj.UserName = getName(obj.UserId);
            Console.WriteLine(obj.UserName);
            Console.WriteLine(obj.Question);



            bankObj.UserQuestions.Add(obj);
            bankObj.SaveChanges();
        }

        public UserQuestion getQuestion(int id)
        {
            // Unlike getUser, a missing Id is not caught and the exception reaches the caller.
            return (bankObj.UserQuestions.First(x => x.Id == id));
        }

        public List<Comment> getComments(int questionId)
        {
            try
            {
                return bankObj.Comments.Where(x => x.QuestionId == questionId).ToList();
            }
            catch
            {
                return null;
            }
        }
        
        public string getName(int UserId)
        {
            // Throws when no user has this Id; getUserName, addQuestion and saveComment inherit
            // that.
            return (bankObj.Users.First(x => x.Id.Equals(UserId))).Name;
        }

        public void saveComment(Comment c)
        {
            // The commenter's name is copied at insert time, so a later change to the user's Name
            // leaves stored comments as they were.
            c.Name = getName(c.UserId);
            bankObj.Comments.Add(c);
            bankObj.SaveChanges();
        }

        public List<UserQuestion> getAllQuestion()
        {
            return bankObj.UserQuestions.ToList();
        }

        public List<Comment> getAllComments(int id)
        {
            try
            {
                return bankObj.Comments.Where(x => x.QuestionId == id).ToList();
            }
            catch
            {
                return null;
            }
        }

        public SaveMoney presentMoney(int id)
        {
            try
            {
                // Returns the first balance row for the user, or null when none exists.
                return (bankObj.SaveMoneys.First(x => x.UserId == id));
            }
            catch
            {
                return null;
            }
        }

        public void updateMoney(SaveMoney obj)
        {
            Console.WriteLine(obj.UserId);
            Console.WriteLine(obj.Money);
             

                try
                {
                    // Update-or-insert: when the user has no row, First throws and the catch adds
                    // obj itself as the new row.
                    var m = bankObj.SaveMoneys.First(x => x.UserId == obj.UserId);
                    m.Money = obj.Money;
                    bankObj.SaveChanges();
                }
                catch
                {
                    bankObj.SaveMoneys.Add(obj);
                    bankObj.SaveChanges();
                }
        }

        public void addMoney(int id, double m)
        {
            try
            {
                var c = bankObj.SaveMoneys.First(x => x.UserId == id);
                // Example: a stored 100 with m = 25 becomes 125; with no row, the catch stores a
                // new row holding 25.
                c.Money = c.Money + m;
                bankObj.SaveChanges();
            }
            catch
            {
                SaveMoney obj = new SaveMoney();
                obj.UserId = id;
                obj.Money = m;
                bankObj.SaveMoneys.Add(obj);
                bankObj.SaveChanges();
            }
            
        }

        public void SubMoney(int id, double m)
        {
            // No fallback: a user without a balance row makes First throw to the caller. Example:
            // 100 with m = 40 leaves 60.
            var c = bankObj.SaveMoneys.First(x => x.UserId == id);
            c.Money = c.Money - m;
            bankObj.SaveChanges();
        }

        public void addTransction(Transction obj)
        {
            Console.WriteLine(obj.ReceiverId);
            Console.WriteLine(obj.SenderId);
            Console.WriteLine(obj.Money);
            Console.WriteLine(obj.Date);
            // Only records the transfer; balances change through addMoney and SubMoney, which this
            // method does not call.
            bankObj.Transctions.Add(obj);
            bankObj.SaveChanges();
        }

        public bool checkAlreadyFriend(int user,int friend)
        {
            try
            {
                // Matches one direction only: a row (MyId 1, FriendId 2) makes (1, 2) true but not
                // (2, 1); any failure gives false.
                var list = bankObj.Firends.Where(x => x.MyId == user);

                foreach (var l in list)
                {
                    if (l.FriendId == friend)
                        return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
            
        }

        public void addFriend(Firend obj)
        {
            // Adds the row as given without consulting checkAlreadyFriend, so repeated calls store
            // duplicate links.
            bankObj.Firends.Add(obj);
            bankObj.SaveChanges();
        }

        public List<Firend> getAllFreinds(int MyId)
        {
            var list= new List<Firend>();
            // Rows where the user is MyId; links stored the other way round are not included.
            var obj = bankObj.Firends.Where(x => x.MyId == MyId);

            foreach (var o in obj)
            {
                list.Add(o);
            }
            return list;
        }

        public List<UserQuestion> myQuestion(int UserId)
        {
            try
            {
                var list = new List<UserQuestion>();
                var obj = bankObj.UserQuestions.Where(x => x.UserId == UserId);
                foreach (var o in obj)
                {
                    list.Add(o);
                }
                return list;
            }
            catch
            {
                return null;
            }
        }

        public void updateQuestion(UserQuestion obj)
        {
            // Only Title and Question are copied; UserId and UserName stay as stored. Throws when
            // the Id is unknown.
            var q = bankObj.UserQuestions.First(x => x.Id == obj.Id);
            q.Title = obj.Title;
            q.Question = obj.Question;

            bankObj.SaveChanges();
        }

        public void deleteQuestion(int id)
        {
            // Removes only the question row; comments carrying its QuestionId are not touched
            // here.
            var q = bankObj.UserQuestions.First(x => x.Id == id);

            bankObj.UserQuestions.Remove(q);
            bankObj.SaveChanges();
        }

        public void deleteComment(int id)
        {
            var c = bankObj.Comments.First(x => x.Id == id);

            Console.WriteLine(c.Comment1); 

            bankObj.Comments.Remove(c);
            bankObj.SaveChanges();
        }

        public List<Transction> myHistory(int id)
        {
            try
            {
                var list = new List<Transction>();
                // Only transfers where the user is SenderId; ones received as ReceiverId are left
                // out.
                var obj = bankObj.Transctions.Where(x => x.SenderId == id);

                foreach(var o in obj)
                {
                    list.Add(o);
                }

                return list;
            }
            catch
            {
                return null;
            }
            
        }

        //The rest of IAdminInterface; each calls its twin where UserClass has one
        public string getUserName(int id)
        {
            return getName(id);
        }

        public User getUser(string UserName)
        {
            try
            {
                // Matches Username, not Name; null when no row matches.
                return (bankObj.Users.First(x => x.Username == UserName));
            }
            catch
            {
                return null;
            }
        }

        public bool deleteUser(int id)
        {
            try
            {
                var user = bankObj.Users.First(x => x.Id == id);
                bankObj.Users.Remove(user);
                bankObj.SaveChanges();
                // true only after SaveChanges succeeds; a missing Id or a failed save both give
                // false.
                return true;
            }
            catch
            {
                return false;
            }
        }

        public void addComment(Comment obj)
        {
            saveComment(obj);
        }

        public void saveQuestion(UserQuestion q)
        {
            addQuestion(q);
        }

        public List<SaveMoney> getAllMoney()
        {
            return bankObj.SaveMoneys.ToList();
        }

        public SaveMoney getMoneyOfUser(int id)
        {
            return presentMoney(id);
        }

        public void UpdateMoney(SaveMoney obj)
        {
            updateMoney(obj);
        }

        public List<Transction> getAllTransction()
        {
            // Whole table, unfiltered, unlike myHistory which keeps one sender.
            return bankObj.Transctions.ToList();
        }
    }
}
