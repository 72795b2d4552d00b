Age of Curling news:
New World Tour venues are on the ice!
Tournament mode now has 35 nations.
Good curling!
